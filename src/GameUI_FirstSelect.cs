/*
 * Makes the first-select sprite pixel-perfect once when the component starts.
 */
using UnityEngine;

public class GameUI_FirstSelect : MonoBehaviour
{
    public UISprite FirstSelectSprite;
   
    void Start()
    {
       
        FirstSelectSprite.MakePixelPerfect();
    }
}
