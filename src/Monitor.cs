/*
 * Holds static state and helpers shared across scenes, with no per-instance data.
 * shufflePlayerIndexes draws 15 distinct indexes into playerNames and saves them to PlayerPrefs as
 * one semicolon-separated string. getSelectedPlayersIndexes parses that string back into a list.
 * For that reason the shuffle must have stored the string before the getter is called.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class Monitor : MonoBehaviour
{

    public static bool shouldFire;
    public static int isPaused;
    public static int currentPower;


    public static List<string> playerNames=new List<string>()
    { 
        "Jhon chaplin",
        "Chris Lamarr",
        "Napolen I", 
        "Geraro pick", 
        "Bunk ka mon",        
        "Adult hiller",
        "Nabeek rajak",
        "Sundar Kapoor",
        "Tina Yukawa",
        "Ashlam",
        "Naymore",
        "Jack Ming",
        "Jhon Stallin",
        "Dave bekam",
        "Camerin black",
        "Rocky penting",
        "Poet harry",
        "Chris Lamarr",
        "Erac caton",
        "Paba picaso",
        "Roh mon",
        "Angel marken",
        "Al salmani",
        "Zehra Mirza",
        "Hikaru Yuzuki",
        "Al Jassmi",
        "Almeda Sr",
        "Deng Yifei",
        "Vlad puttin",
        "Dan cage",
        "Ryat renold",
        "Bratman",
        "J Diana",
        "Alexa Eastwood",
        "Tony pakour",
        "Enrich iglose",
        "park j sug",
        "Albert steve",
        "Ismail akbar",
        "Rajiv Kumar",
        "Hideki Utada",
        "Sultan Al Nayan",
        "Ayrto sena",
        "Yao Liyuan",
        "Mary sharpovy",
        "Elta jhon",
        "Justy trutendo",
        "Chris hammath",
        "Adel styles",
        "Scott Vega",
        "Dave charen",
        "penolo cruze",
        "jun hyne",
        "Sebastain vete",
        "Hala ali tuk",
        "Nita Sindhu",
        "Yusuke Kagawa",
        "Lubna Khalid",
        "Ronado souka",
        "peng Ming",
        "Alexandez II",  
        "Jk rowlan",
        "The weekan",
        "Hugo jackson",
        "Christo bell",
        "Evan Kendrick",
        "Mar agout",
        "Fransisco frank",
        "Bey suza",
        "Fredrick",
        "shaly sabi",
        "Azhar Khan",
        "Shinji Murata",
        "Ayesha bint",
        "Pela",
        "Fan Jintao",
        "Dmitri mandel",
        "Rob geldon",
        "Just berben",
        "Rosa byke",
        "Zayn myke",
        "Anna Sinatra",
        "Thom marks",
        "Riffle nadal",
        "Kim jong",
        "Grey Muller",
        "Ali ghawas",
        "Rahul singh",
        "Yuzuru Fujitani",
        "Mansour bin Zayed",
        "Joes alda",
        "Hu Bingning",
        "Peter pour",
        "Victoriya",
        "Chris bent",
        "Kyro irwan",
        "Gordon rasam",
        "Frank Peters",
        "Paulin vardo",
        "Xavin lorres"
    };

    /// <summary>
    /// This uses rejection sampling: each slot keeps redrawing until its candidate passes every
    /// test. No two picks may share a value or a remainder mod 16. No pick may have the remainder
    /// SelectedFlag - 1. That leaves exactly 15 usable remainders for 15 slots, so every remaining
    /// remainder ends up used once. Later slots may therefore need many draws.
    /// </summary>
    public static void shufflePlayerIndexes()
    {
        int[] indexes = new int[15];
        int check = 0;
        string selectedIndexStr = string.Empty;
        for (int i = 0; i < 15; i++)
        {
            do
            {
                check = 0;
                indexes[i] = UnityEngine.Random.Range(0, playerNames.Count);
                for (int j = 0; j < i; j++)
                {
                    // Example: with SelectedFlag = 3, any index whose value mod 16 is 2 (2, 18, 34
                    // and so on) is rejected. If 5 was already picked, 21 is also rejected.
                    if (indexes[i] == indexes[j] || indexes[i] % 16 == indexes[j] % 16 || indexes[i] % 16 == (PlayerPrefs.GetInt("SelectedFlag") - 1))
                    {
                        check = 1;
                        break;
                    }
                }

                // The inner loop does not run when i is 0, so the SelectedFlag test is repeated
                // here for the first slot.
                if (i == 0)
                {
                    if (indexes[i] % 16 == PlayerPrefs.GetInt("SelectedFlag") - 1)
                        check = 1;
                }

            }
            while (check == 1);

            // Each index is followed by a semicolon, so the result looks like "12;40;7;" with a
            // trailing separator.
            selectedIndexStr = selectedIndexStr + indexes[i].ToString() + ";";

        }

        PlayerPrefs.SetString("SelectedPlayerNameIndexes", selectedIndexStr);

        print("selectedIndexStr: " + selectedIndexStr);
    }

    public static List<int> getSelectedPlayersIndexes()
    {
        List<int> playerIndexes = new List<int>();
        string selectedPlayersIndexes = PlayerPrefs.GetString("SelectedPlayerNameIndexes");

        // Because of the trailing semicolon, Split yields one extra empty entry at the end. Only
        // the first 15 entries are parsed.
        List<string> initialIndexString = new List<string>(selectedPlayersIndexes.Split(';'));

        for (int i = 0; i < 15; i++)
        {
            playerIndexes.Add(int.Parse(initialIndexString[i]));
        }
        return playerIndexes;
    }



}
