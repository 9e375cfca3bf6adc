/*
 * Two-page help screen. Every tap plays the click sound and switches between the Plot and Controls
 * objects, and the tap after the second page returns to the main screen.
 */
using UnityEngine;

public class HelpScreen : MonoBehaviour
{
    public GameObject Plot;
    public GameObject Controls; 

    private void Start()
    {

    }
    private void Update()
    {
        ProcessInput();
    }
    private void ProcessInput()
    {
        if (Input.GetMouseButtonDown(0))
        {
            CommonCoinsUpdater.Instance.PlayBtnClickSound();
            // First tap shows Controls; the next restores Plot and returns to the main screen.
            if (Plot.activeInHierarchy)
            {
                Plot.SetActive(false);
                Controls.SetActive(true);
            }
            else
            {
                Plot.SetActive(true); Controls.SetActive(false);
                // Plot is turned back on before leaving, so the next visit opens on the first page
                // again.
                CameraMovement.Instance.SetTargetScreen(CameraMovement.Instance.screens[(int)CameraMovement.ScreenType.MainScreen]);

            }
        }

    }
}
