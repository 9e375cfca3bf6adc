/*
 * Runs a processing overlay. Show activates it and clears the static canInteract flag.
 * ToggleCanTap reveals a tap prompt, and the next click hides the overlay and restores canInteract
 * one second later.
 */
using UnityEngine;

public class ShopLoader : MonoBehaviour
{
    public GameObject TapToContinue;
    public TextMesh StatusText;
    public static ShopLoader Instance;
    /// <summary>
    /// Static, so other scripts can check it without a reference; it stays false from Show until
    /// that delayed reset.
    /// </summary>
    public static bool canInteract = true;
    private bool CanTapToContinue = false;


    private void Awake()
    {
        Instance = this;
    }

    // Use this for initialization
    void Start()
    {
        // Awake has already set Instance, so Show still works after this hides the overlay.
        this.gameObject.SetActive(false);
    }

    private void OnEnable()
    {
        TapToContinue.SetActive(false);
        CanTapToContinue = false;
    }

    private void OnDisable()
    {
        TapToContinue.SetActive(false);
        CanTapToContinue = false;
    }

    public void Show()
    {
        this.gameObject.SetActive(true);
        StatusText.text = "Processing..";
        ShopLoader.canInteract = false;

    }

    // Update is called once per frame
    void Update()
    {
        if (CanTapToContinue && Input.GetMouseButtonDown(0))
        {
            CanTapToContinue = false;
            CommonCoinsUpdater.Instance.PlayBtnClickSound();
            this.gameObject.SetActive(false);
            Invoke("ToggleCanInteract", 1f);
        }
    }

    void ToggleCanInteract()
    {
        ShopLoader.canInteract = true;
    }

    public void ToggleCanTap()
    {
        CanTapToContinue = true;
        TapToContinue.SetActive(true);
    }
}
