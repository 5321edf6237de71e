/*
 * Holds inspector-assigned references to objects, labels, textures, sprites and buttons, plus an
 * id, for other code to read; it has no behavior of its own.
 */
using UnityEngine;

public class ViewLabels : MonoBehaviour {

    public GameObject[] objs;
    public UILabel[] labels;
    public UITexture[] Textures;
    public UISprite[] sprites;
    public int id;
    public UIButton[] buttons;
    public ViewLabels()
    {
    }
}
