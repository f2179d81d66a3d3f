/*
 * Applies a chosen skin to up to three models (a bike body, a steering part and a player body) by
 * matching the pressed button's name against material names in texts. ChangeSkin_ applies the
 * skin, stores the matched index in PlayerPrefs and closes every object in Dialogues_.
 * TempChangeSkin_ applies the same materials without saving or closing anything, so it works as a
 * preview. The mats, mats1 and mats2 arrays are reused as buffers, and their lengths set how many
 * material slots each renderer receives.
 */
using UnityEngine;
using UnityEngine.UI;
public class ChangeSkin : MonoBehaviour
{

    public GameObject bike_Body, Steer_Body, Player_Body;
    /// <summary>
    /// texts and texts2 are read at the same index, so texts2 needs at least as many entries as
    /// texts. texts2 supplies the player body's material, while texts supplies the bike and
    /// steering ones.
    /// </summary>
    public Material[] texts, texts2;
    public GameObject[] Dialogues_;

    public Material[] mats, mats1, mats2;
    // Use this for initialization
    void Start()
    {
    }
    public void ChangeSkin_(GameObject skinButton)
    {
        // Every entry whose name equals the button's name is applied in turn, so if two materials
        // share a name, the later one wins and its index is the one saved.
        for (int i = 0; i < texts.Length; i++)
        {
            if (skinButton.name.Equals(texts[i].name))
            {
                if (bike_Body != null)
                {
                    foreach (Material mat in bike_Body.gameObject.GetComponent<Renderer>().materials)
                    {
                        for (int k = 0; k < mats.Length; k++)
                        {
                            // After the inner loop every slot of mats holds texts[i]. The outer
                            // foreach only repeats that fill once per current material, so the
                            // result does not depend on the renderer's existing materials.
                            mats[k] = mat;
                            mats[k] = texts[i];
                            // The index is written inside the fill loop, so Bike_Body_index is
                            // stored only when bike_Body is assigned and mats has at least one
                            // slot. For example, a match at index 2 stores 2, and the Steer and
                            // Player keys below follow the same rule.
                            PlayerPrefs.SetInt("Bike_Body_index", i);
                            PlayerPrefs.Save();
                        }
                    }
                    bike_Body.GetComponent<MeshRenderer>().materials = mats;
                }
                if (Steer_Body != null)
                {
                    foreach (Material mat in Steer_Body.gameObject.GetComponent<Renderer>().materials)
                    {
                        for (int k = 0; k < mats1.Length; k++)
                        {
                            mats1[k] = mat;
                            mats1[k] = texts[i];
                            PlayerPrefs.SetInt("SkinColor_index", i);
                            PlayerPrefs.Save();
                        }
                    }
                    Steer_Body.GetComponent<MeshRenderer>().materials = mats1;
                }
                if (Player_Body != null)
                {
                    foreach (Material mat in Player_Body.gameObject.GetComponent<SkinnedMeshRenderer>().materials)
                    {
                        for (int k = 0; k < mats2.Length; k++)
                        {
                            mats2[k] = mat;
                            mats2[k] = texts2[i];
                            PlayerPrefs.SetInt("Skin_Player_Body", i);
                            PlayerPrefs.Save();
                            Debug.Log(PlayerPrefs.GetInt("Skin_Player_Body") + ".....player...");
                        }
                    }
                    Player_Body.GetComponent<SkinnedMeshRenderer>().materials = mats2;
                }
            }
        }
        // Runs whether or not a match was found, so pressing a button with no matching material
        // still closes the dialogues.
        foreach (GameObject obj in Dialogues_)
        {
            obj.gameObject.SetActive(false);
        }

    }
    public void TempChangeSkin_(GameObject skinButton)
    {
        for (int i = 0; i < texts.Length; i++)
        {
            if (skinButton.name.Equals(texts[i].name))
            {
                if (bike_Body != null)
                {
                    foreach (Material mat in bike_Body.gameObject.GetComponent<Renderer>().materials)
                    {
                        for (int k = 0; k < mats.Length; k++)
                        {
                            mats[k] = mat;
                            mats[k] = texts[i];

                        }
                    }
                    bike_Body.GetComponent<MeshRenderer>().materials = mats;
                }
                if (Steer_Body != null)
                {
                    foreach (Material mat in Steer_Body.gameObject.GetComponent<Renderer>().materials)
                    {
                        for (int k = 0; k < mats1.Length; k++)
                        {
                            mats1[k] = mat;
                            mats1[k] = texts[i];

                        }
                    }
                    Steer_Body.GetComponent<Renderer>().materials = mats1;
                }
                if (Player_Body != null)
                {
                    foreach (Material mat in Player_Body.gameObject.GetComponent<SkinnedMeshRenderer>().materials)
                    {
                        for (int k = 0; k < mats2.Length; k++)
                        {
                            mats2[k] = mat;
                            mats2[k] = texts2[i];

                        }
                    }
                    Player_Body.GetComponent<SkinnedMeshRenderer>().materials = mats2;
                }
            }
        }
    }
}
