/*
 * Drives a slider showing the share of trees still in status "normal". Start records the total
 * tree count and sets allowedPercent = 1 - allowed / total, so 3 allowed of 10 gives 0.7; Update
 * recounts every frame and sets the slider to normal / total clamped to 0..1, so 7 of 10 shows
 * 0.7.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class RemainigTrees : MonoBehaviour
{
    public static RemainigTrees Instance;
    [SerializeField] private Slider slider;

    private int totalTrees;
    private int currentTrees;
    private float allowedTreesToCut;
    public float percent;

    public float allowedPercent;

    // Use this for initialization
    void Start()
    {
        Instance = this;
        if (LevelRules.Instance != null)
        {
            // Without LevelRules, allowedTreesToCut stays 0, so allowedPercent becomes 1.
            allowedTreesToCut = LevelRules.Instance.maxTreesToCut;
        }

        Tree[] trees = FindObjectsOfType<Tree>();
        totalTrees = trees.Length;
        currentTrees = totalTrees;

        slider.value = 1;

        if (allowedTreesToCut > totalTrees)
        {
            Debug.LogWarning("Too many allowed trees to cut (value bigger than Total Trees in the scene)");
        }
        allowedPercent = 1f - allowedTreesToCut / totalTrees;

    }

    private void Update()
    {
        currentTrees = CheckForNormalTrees();
        percent = (float) currentTrees / totalTrees;
        percent = Mathf.Clamp01(percent);
        slider.value = percent;
    }

    private int CheckForNormalTrees()
    {
        var normalTrees = 0;
        var trees = FindObjectsOfType<Tree>();
        foreach (var tree in trees)
        {
            if(tree.status == "normal")
                normalTrees++;
        }

        return normalTrees;
    }
}
