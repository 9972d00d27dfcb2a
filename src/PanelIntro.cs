/*
 * Switches every image in the serialized images array between an opaque white tint and a fully
 * transparent one; Start hides them, and the public ShowButton makes them visible again.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PanelIntro : MonoBehaviour
{
    [SerializeField] private Image[] images;
    void Start()
    {
        HideButton();
    }

    public void ShowButton()
    {
        var toColor = new Color(1,1,1,1);
        foreach (var image in images)
        {
            image.color = toColor;
        }
    }

    public void HideButton()
    {

        var toColor = new Color(1,1,1,0);
        foreach (var image in images)
        {
            image.color = toColor;
        }
    }
}
