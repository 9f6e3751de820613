/*
 * Draws a minimap of a closed waypoint loop, placing the player marker and each opponent's dot by
 * turning race distance into a share of one lap. Start sums the loop length once. Each frame
 * setVehiclesOnMap walks the segments, interpolates any vehicle whose share falls inside one, and
 * highlights the opponent one rank ahead of the player. loadNextBend steps through the waypoints
 * four at a time, derives a signed bend angle and the race distances where the bend starts and
 * ends, and passes them to GamePlay.agent. Both divide by the loop length, so Start must run
 * before either.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MapManager : MonoBehaviour
{
    /// <summary>
    /// Singleton set in Awake; holds the most recently awakened instance.
    /// </summary>
    public static MapManager agent;

    //variables that carry value written in box
    public int trackLength;
    public int levelPlayerSpeed;
    public int laps;
    public int smashCount;
    public int smashColor;
    /// <summary>
    /// Its children are the loop's waypoints in order, and their anchoredPosition values define the
    /// path.
    /// </summary>
    public RectTransform waypointsParent;
    public RectTransform playerPoint;
    public RectTransform playerPointDummy;
    /// <summary>
    /// Lap share in percent for the vehicle processed last; after each frame it holds the player's
    /// value.
    /// </summary>
    public float currentPathPercent;
    public RectTransform bendStartPoint;
    public RectTransform bendEndPoint;
    public float bendAngle;
    public Transform[] coinSets;
    public int themeNumber;
    [Space(5)]
    [Header("Boundaries")]
    public float maxX;
    public float minX;
    /// <summary>
    /// First waypoint of the current bend. A value of 0 means no bend is loaded yet, because
    /// waypoint 0 is never a bend start.
    /// </summary>
    int bendStartIndex;
    float coveredDistance;
    /// <summary>
    /// Loop perimeter in map units, summed in Start.
    /// </summary>
    float totalDistance;
    /// <summary>
    /// Lap used for bend distances. It starts at 1 and rises each time the bend index wraps.
    /// </summary>
    int dummyLap;
    public int policeModeTotalOpponents;
    /// <summary>
    /// Clamps inspector values: at least one lap and one smash, one to five opponents, and a track
    /// length of at least 4000. A smashColor of 0 becomes a random int from 1 to 5, because the int
    /// overload of Random.Range excludes 6.
    /// </summary>
    void Awake()
    {
        agent = this;
        if(laps < 1)
        {
            laps = 1;
        }
        if(smashCount <= 0)
        {
            smashCount = 1;
        }
        if(smashColor == 0)
        {
            smashColor = Random.Range(1, 6);
        }

        if(policeModeTotalOpponents <= 0)
        {
            policeModeTotalOpponents = 1;
        }
        if(policeModeTotalOpponents >= 5)
        {
            policeModeTotalOpponents = 5;
        }

        if(trackLength < 4000)
        {
            trackLength = 4000;
        }
    }
    void Start()
    {
        totalDistance = 0;
        dummyLap = 1;
        // Includes the last-to-first segment, so the total is the closed perimeter; for example,
        // waypoints (0,0), (3,0), (3,4) give 3+4+5 = 12.
        for(int i = 0; i < waypointsParent.childCount; i++)
        {
            int next = i + 1;
            if(next == waypointsParent.childCount)
            {
                next = 0;
            }
            RectTransform start = waypointsParent.GetChild(i) as RectTransform;
            RectTransform end = waypointsParent.GetChild(next) as RectTransform;
            totalDistance += Vector2.Distance(start.anchoredPosition, end.anchoredPosition);

            // Only the first waypoint stays visible, and COP mode below hides that one too.
            if(i != 0)
            {
                waypointsParent.GetChild(i).gameObject.SetActive(false);
            }
        }

        RectTransform corners = GetComponent<RectTransform>();

        if (GamePlay.agent.gameType == (int)CHASE_GAME_TYPES.COP)
        {
            waypointsParent.GetChild(0).gameObject.SetActive(false);
        }
        // Deactivating the whole map object also stops its Update from placing markers.
        if (GamePlay.agent.gameType == (int)CHASE_GAME_TYPES.OUTRUN)
        {
            gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Must be started with StartCoroutine; it waits 1.5 seconds, then loads the next bend.
    /// </summary>
    IEnumerator loadAfterDelay()
    {
        yield return new WaitForSeconds(1.5f);
        loadNextBend();
    }
    public void loadNextBend()
    {
        // Bend starts go 1, 5, 9 and so on; with 10 waypoints the next step, 13, wraps to 1 on lap
        // 2.
        if(bendStartIndex == 0){
            bendStartIndex = 1;
        }else{
            bendStartIndex += 4;
            if(bendStartIndex >= waypointsParent.childCount)
            {
                bendStartIndex = 1;
                dummyLap++;
            }
        }
        // A bend spans four waypoints and wraps past the end. With 10 waypoints, a start of 9
        // gives an end of 12 - 10 = 2 on the next lap.
        int bendEndIndex = bendStartIndex + 3;
        int bendEndLap = dummyLap;
        if(bendEndIndex >= waypointsParent.childCount)
        {
            bendEndIndex -= waypointsParent.childCount;
            bendEndLap++;
        }
        bendStartPoint = waypointsParent.GetChild(bendStartIndex) as RectTransform;
        bendEndPoint = waypointsParent.GetChild(bendEndIndex) as RectTransform;

        // Atan gives only -90 to 90 degrees, so the direction is settled by the sign flips below.
        float slope = (bendEndPoint.anchoredPosition.y - bendStartPoint.anchoredPosition.y)/(bendEndPoint.anchoredPosition.x - bendStartPoint.anchoredPosition.x);
        float angle = Mathf.Atan(slope);
        float angleDegree = angle * 180 / Mathf.PI;
        // The side of the bend end relative to the player's unrotated heading decides which
        // diagonals flip sign: down-right and up-left on the right, up-right and down-left
        // otherwise. For example, start (0,0) to end (10,-10) gives -45, which becomes 45 when the
        // end is on the right.
        bool sideTarget = whetherOnRight(playerPointDummy, bendEndPoint);
        if(sideTarget)
        {
            if(bendEndPoint.anchoredPosition.x > bendStartPoint.anchoredPosition.x)
            {
                if(bendEndPoint.anchoredPosition.y < bendStartPoint.anchoredPosition.y)
                {
                    angleDegree *= -1;
                }
            }
            if(bendEndPoint.anchoredPosition.x < bendStartPoint.anchoredPosition.x)
            {
                if(bendEndPoint.anchoredPosition.y > bendStartPoint.anchoredPosition.y)
                {
                    angleDegree *= -1;
                }
            }
        }else{
            if(bendEndPoint.anchoredPosition.x > bendStartPoint.anchoredPosition.x)
            {
                if(bendEndPoint.anchoredPosition.y > bendStartPoint.anchoredPosition.y)
                {
                    angleDegree *= -1;
                }
            }
            if(bendEndPoint.anchoredPosition.x < bendStartPoint.anchoredPosition.x)
            {
                if(bendEndPoint.anchoredPosition.y < bendStartPoint.anchoredPosition.y)
                {
                    angleDegree *= -1;
                }
            }
        }
        GamePlay.agent.bendAngle = angleDegree;
        
        // Cumulative loop length up to the bend's start and end waypoints, where segment i counts
        // when i is below the index.
        float totalBendStartDistance = 0;
        float totalBendEndDistance = 0;
        for(int i = 0; i < waypointsParent.childCount; i++)
        {
            int next = i + 1;
            if(next == waypointsParent.childCount)
            {
                next = 0;
            }
            RectTransform start = waypointsParent.GetChild(i) as RectTransform;
            RectTransform end = waypointsParent.GetChild(next) as RectTransform;

            if(i <= bendStartIndex -1)
            {
                totalBendStartDistance += Vector2.Distance(start.anchoredPosition, end.anchoredPosition);
            }
            if(i <= bendEndIndex -1)
            {
                totalBendEndDistance += Vector2.Distance(start.anchoredPosition, end.anchoredPosition);
            }
        }
        // Turns each loop share into race distance plus whole laps; a start a quarter round on lap
        // 2 with lapLength 4000 gives 0.25*4000 + 4000 = 5000. A wrapped end index uses bendEndLap
        // and so lands in the following lap.
        GamePlay.agent.bendStartDistance = (totalBendStartDistance/totalDistance) * GamePlay.agent.lapLength + (GamePlay.agent.lapLength * (dummyLap - 1));
        GamePlay.agent.bendEndDistance = (totalBendEndDistance/totalDistance) * GamePlay.agent.lapLength + (GamePlay.agent.lapLength * (bendEndLap - 1));
        GamePlay.agent.setBend();
    }
    /// <summary>
    /// Atan ignores which way along the line the target lies, so a target behind the pivot gives
    /// the same answer as one ahead. Example: pivot z of 100 with a 45 degree direction gives 55,
    /// so true; pivot z of 30 gives -15, which is not wrapped and returns false.
    /// </summary>
    bool whetherOnRight(RectTransform pivot, RectTransform target)
    {
         
        //calculating slope of the pivot with targetPosition(i.e. how much it is tilted)
         float slope = (target.anchoredPosition.y - pivot.anchoredPosition.y)/(target.anchoredPosition.x - pivot.anchoredPosition.x);

         //calculating the angle of tilt
         float angle = Mathf.Atan(slope);

         //converting angle from radians to degree
         float angleDegree = angle * 180 / Mathf.PI;

         //getting angle between the target being tilted towards left(i.e -ve) or right(i.e +ve)
         float dummyAngle = pivot.eulerAngles.z - angleDegree;

         //to keep the angle within 360 degrees
         if(dummyAngle > 360)
         {
            dummyAngle -= 360;
         }

         //checking if its angle lies within the two quadrants towards right
         if((dummyAngle > 0 && dummyAngle < 90 ) || (dummyAngle > 180 && dummyAngle < 270))
         {
             return true;
         }else{
             return false;
         }
    }
    void Update()
    {
        setVehiclesOnMap();
    }

    void setVehiclesOnMap()
    {
        float startDistance = 0;
        float endDistance = 0;

        // Pass i covers segment i, from waypoint i to the next; startDistance and endDistance are
        // the loop lengths up to its two ends.
        for(int i = 0; i < waypointsParent.childCount; i++)
        {
            int next = i + 1;
            int prev = i - 1;
            if(next == waypointsParent.childCount)
            {
                next = 0;
            }
            // At i = 0, prev is clamped to 0 and adds nothing, so startDistance begins at zero.
            if(prev < 0)
            {
                prev = 0;
            }
            RectTransform prevPoint = waypointsParent.GetChild(prev) as RectTransform;
            RectTransform start = waypointsParent.GetChild(i) as RectTransform;
            RectTransform end = waypointsParent.GetChild(next) as RectTransform;

            startDistance += Vector2.Distance(prevPoint.anchoredPosition, start.anchoredPosition);
            endDistance += Vector2.Distance(start.anchoredPosition, end.anchoredPosition);

            // Every opponent is tested against every segment, but only the segment holding its
            // position moves its dot.
            for(int j = 0; j < GamePlay.agent.opponentsParent.transform.childCount; j++)
            {
                Opponent opp = GamePlay.agent.opponentsParent.transform.GetChild(j).GetComponent<Opponent>();
                
                // Folds race distance by one lap at most in either direction: with lapLength 4000,
                // a currDistance of 5000 gives 125 and then 25 percent.
                currentPathPercent = (opp.currDistance/GamePlay.agent.lapLength)*100;

                if(currentPathPercent > 100)
                {
                    currentPathPercent = currentPathPercent - 100;
                }
                if(currentPathPercent < 0)
                {
                    currentPathPercent = 100 + currentPathPercent; 
                }
                coveredDistance = (totalDistance * currentPathPercent)/100;
                
                // The bounds are strict, so a vehicle exactly on a waypoint keeps its last marker
                // position this frame.
                if(coveredDistance > startDistance && coveredDistance < endDistance)
                {
                    float startDistanceOfTrack = startDistance/totalDistance;
                    float endDistanceOfTrack = endDistance/totalDistance;

                    float coveredDistanceOfTrack = coveredDistance/totalDistance;

                    float fullDistance = endDistanceOfTrack - startDistanceOfTrack;
                    float distFromStart = coveredDistanceOfTrack - startDistanceOfTrack;
                    float distFromEnd = endDistanceOfTrack - coveredDistanceOfTrack;
                    // ratioOne plus ratioTwo is 1, so this is linear interpolation: a segment
                    // spanning 100 to 300 with coverage 150 gives ratioOne 0.25, a quarter of the
                    // way from start to end.
                    float ratioOne = distFromStart/fullDistance;
                    float ratioTwo = distFromEnd/fullDistance;
                    opp.rankDot.rectTransform.anchoredPosition = new Vector2(
                                                            (ratioOne * end.anchoredPosition.x + ratioTwo * start.anchoredPosition.x)/
                                                                (ratioOne + ratioTwo),
                                                            (ratioOne * end.anchoredPosition.y + ratioTwo * start.anchoredPosition.y)/
                                                                (ratioOne + ratioTwo)
                                                                );
                }
                // The opponent ranked just ahead of the player turns red and grows to 1.3.
                // setPointer fires only on the change to red, and black dots keep their color and
                // scale in both branches.
                if(opp.rank == GamePlay.player.rank-1)
                {
                    if(opp.rankDot.color != Color.red && opp.rankDot.color != Color.black)
                    {
                        opp.rankDot.color = Color.red;
                        opp.rankDot.rectTransform.localScale = new Vector3(1.3f,1.3f,1.3f);
                        GamePlay.agent.setPointer(GamePlay.agent.opponentsParent.transform.GetChild(j));
                    }
                }else{
                    if(opp.rankDot.color != Color.black)
                    {
                        opp.rankDot.color = Color.grey;
                        opp.rankDot.rectTransform.localScale = new Vector3(1,1,1);
                    }
                }
            }

            currentPathPercent = (GamePlay.player.currDistance/GamePlay.agent.lapLength)*100;

            if(currentPathPercent > 100)
            {
                currentPathPercent = currentPathPercent - 100;
            }
            if(currentPathPercent < 0)
            {
                currentPathPercent = 100 + currentPathPercent; 
            }
            coveredDistance = (totalDistance * currentPathPercent)/100;

            if(coveredDistance > startDistance && coveredDistance < endDistance)
            {
                float startDistanceOfTrack = startDistance/totalDistance;
                float endDistanceOfTrack = endDistance/totalDistance;
                float coveredDistanceOfTrack = coveredDistance/totalDistance;
                float fullDistance = endDistanceOfTrack - startDistanceOfTrack;
                float distFromStart = coveredDistanceOfTrack - startDistanceOfTrack;
                float distFromEnd = endDistanceOfTrack - coveredDistanceOfTrack;
                float ratioOne = distFromStart/fullDistance;
                float ratioTwo = distFromEnd/fullDistance;
                playerPoint.anchoredPosition = new Vector2(
                                                        (ratioOne * end.anchoredPosition.x + ratioTwo * start.anchoredPosition.x)/
                                                            (ratioOne + ratioTwo),
                                                        (ratioOne * end.anchoredPosition.y + ratioTwo * start.anchoredPosition.y)/
                                                            (ratioOne + ratioTwo)
                                                            );
                // The dummy shares the position but gets the raw heading without the map's
                // rotation; whetherOnRight uses it as the pivot when a bend loads.
                playerPointDummy.anchoredPosition = new Vector2(
                                                        (ratioOne * end.anchoredPosition.x + ratioTwo * start.anchoredPosition.x)/
                                                            (ratioOne + ratioTwo),
                                                        (ratioOne * end.anchoredPosition.y + ratioTwo * start.anchoredPosition.y)/
                                                            (ratioOne + ratioTwo)
                                                            );
                float slope = (end.anchoredPosition.y - start.anchoredPosition.y)/(end.anchoredPosition.x - start.anchoredPosition.x);
                float angle = Mathf.Atan(slope);
                float angleDegree = angle * 180 / Mathf.PI;

                // Adding 180 for leftward segments gives the full heading: up-left at -45 becomes
                // 135, down-left at 45 becomes 225, and straight left becomes 180.
                if(angleDegree < 0)
                {
                    if(end.anchoredPosition.y > start.anchoredPosition.y)
                    {
                        angleDegree = 180 + angleDegree;
                    }
                }
                if(angleDegree > 0)
                {
                    if(end.anchoredPosition.y < start.anchoredPosition.y)
                    {
                        angleDegree = 180 + angleDegree;
                    }
                }
                if(angleDegree == 0)
                {
                    if(end.anchoredPosition.x < start.anchoredPosition.x)
                    {
                        angleDegree = 180 + angleDegree;
                    }
                }
                // The visible marker eases toward the heading plus this map's z rotation at five
                // times the frame time, so it turns smoothly.
                playerPoint.rotation = Quaternion.Lerp(playerPoint.rotation, 
                                        Quaternion.Euler(0,0,angleDegree + transform.eulerAngles.z)
                                        ,Time.deltaTime * 5);
                playerPointDummy.rotation = Quaternion.Euler(0,0, angleDegree);
            }
        }
        
    }
}
