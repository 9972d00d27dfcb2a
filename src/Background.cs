/*
 * Each frame, swaps this object's sprite to the level's background whenever GameState.currentLevel
 * differs from the level last loaded.
 */
using UnityEngine;

public class Background : MonoBehaviour
{

    int level = 0;

    // Use this for initialization
    void Start()
    {
        level = 0;
    }

    // Update is called once per frame
    void Update()
    {
        if (level != GameState.currentLevel)
        {
            changeLevel();
        }
    }

    void changeLevel()
    {
        SpriteRenderer spriteRenderer = GetComponent<SpriteRenderer>();

        // For level 3 this loads Images/bg_Level3 from a Resources folder.
        spriteRenderer.sprite = Resources.Load<Sprite>("Images/bg_Level" + GameState.currentLevel);
        level = GameState.currentLevel;
    }
}
