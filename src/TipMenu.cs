/*
 * Shows the tip canvas and freezes the game by setting timeScale to 0 at scene start.
 * PrzyciskPlayTip hides the canvas and restores normal speed.
 */
using UnityEngine;
using UnityEngine.UI;

public class TipMenu : MonoBehaviour
{
    public Canvas MenuTip;
    public Button btnPlayTip;

    void Start()
        {
            MenuTip = MenuTip.GetComponent<Canvas>();
            MenuTip.enabled = true;
            Time.timeScale = 0f;

        }
        
    // Update is called once per frame
    void Update()
        {
            
        }

    public void PrzyciskPlayTip()
        {     
            MenuTip.enabled = false;
            Time.timeScale = 1f; 
        }
}
