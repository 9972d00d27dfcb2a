/*
 * Tool picker driven by UI callbacks or keys (Q dig, W water, E cut by default). It shows one
 * highlight object, plays the select sound and passes the tool index to the character: dig is 0,
 * water 1 and cut 2. Selection is refused while the character is acting or moving, or while the
 * touch listener is disabled.
 */
using UnityEngine;

public class ToolSelection : MonoBehaviour
{
    [SerializeField]
    private GameObject DigSelected;
    [SerializeField]
    private GameObject CutSelected;
    [SerializeField]
    private GameObject WaterSelected;
    [SerializeField]
    private TouchListener touchListener;
    private int ToolIndex;
    private Character character;
    [SerializeField]
    private KeyCode keyDig = KeyCode.Q;
    [SerializeField]
    private KeyCode keyWater = KeyCode.W;
    [SerializeField]
    private KeyCode keyChop = KeyCode.E;

    void Start()
    {
        character = (Character)FindObjectOfType(typeof(Character));
        DigSelected.SetActive(false);
        CutSelected.SetActive(false);
        // Only the water highlight is shown at start; the character's tool is not set here.
        WaterSelected.SetActive(true);
    }

    public void OnDigSelected()
    {
        // The guard returns before any state changes, so a refused selection leaves the highlight,
        // the index and the sound untouched.
        if (character.isDoingAction || !touchListener.enabled || character.isMoving)
        {
            return;
        }
        ToolIndex = 0;
        DigSelected.SetActive(true);
        CutSelected.SetActive(false);
        WaterSelected.SetActive(false);
        SoundsManager.Instance.PlaySound(SoundType.Select);
        SetTool();
    }

    public void OnCutSelected()
    {
        if (character.isDoingAction || !touchListener.enabled || character.isMoving)
        {
            return;
        }
        ToolIndex = 2;
        DigSelected.SetActive(false);
        CutSelected.SetActive(true);
        WaterSelected.SetActive(false);
        SoundsManager.Instance.PlaySound(SoundType.Select);
        SetTool();
    }

    public void OnWaterSelected()
    {
        if (character.isDoingAction || !touchListener.enabled || character.isMoving)
        {
            return;
        }
        ToolIndex = 1;
        DigSelected.SetActive(false);
        CutSelected.SetActive(false);
        WaterSelected.SetActive(true);
        SoundsManager.Instance.PlaySound(SoundType.Select);
        SetTool();
    }

    void Update()
    {
        // Each key is checked on its own. If several are pressed in one frame they are applied in
        // the order dig, water, cut, and the last accepted one wins.
        if (Input.GetKeyDown(keyDig))
        {
            OnDigSelected();
        }
        if (Input.GetKeyDown(keyWater))
        {
            OnWaterSelected();
        }
        if (Input.GetKeyDown(keyChop))
        {
            OnCutSelected();
        }
    }

    private void SetTool()
    {
        character.setTool(ToolIndex);
    }
}
