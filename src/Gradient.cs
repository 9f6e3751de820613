/*
 * Tints a UI graphic with a vertical gradient. ModifyMesh finds the lowest and highest vertex
 * heights, then blends each vertex from bottomColor to topColor by where its y falls in that span.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using UnityEngine.UI;

[AddComponentMenu("UI/Effects/Gradient")]
public class Gradient : BaseMeshEffect 
{
	public Color32 topColor = Color.white;
	public Color32 bottomColor = Color.black;

	public override void ModifyMesh(VertexHelper helper)
	{
		if (!IsActive() || helper.currentVertCount == 0){
			return;
		}
		
		List<UIVertex> verts = new List<UIVertex> ();
		helper.GetUIVertexStream (verts);
		
		float bottomY = verts [0].position.y;
		float topY = verts [0].position.y;
		
		for (int i = 1; i < verts.Count; i++) {
			float y = verts[i].position.y;
			if (y > topY) {
				topY = y;
			}else if (y < bottomY) {
				bottomY = y;
			}
		}
		
		// Example: with bottom 0 and top 100, a vertex at y 25 gets the color a quarter of the way
		// toward topColor.
		float uiElementHeight = topY - bottomY;
		
		UIVertex vertex = new UIVertex();
		for (int i = 0; i < helper.currentVertCount; i++) {
			helper.PopulateUIVertex(ref vertex, i);
			vertex.color = Color32.Lerp (bottomColor, topColor, (vertex.position.y - bottomY) / uiElementHeight) ;
			helper.SetUIVertex (vertex, i);	
		}
	}
}
