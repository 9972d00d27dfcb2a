/*
 * Holds shared tuning values as static readonly fields.
 */
using UnityEngine;

public static class DefaultConstants
{
    public static readonly bool is_devices_build = false;

    public static readonly float spaceRatio = 488.0f;

    /// <summary>
    /// Grid spacing in world units: diagonal neighbours differ by snap_x horizontally and snap_y
    /// vertically, and vertical neighbours by 2*snap_y; Character.IsNeighbor builds its six
    /// neighbours from these values.
    /// </summary>
    public static readonly float snap_x = 0.13319673f;
    public static readonly float snap_y = 0.07581967f;

    public static readonly float char_image_speed = 0.7f;
    public static readonly int char_walk_speed = 20;
    /// <summary>
    /// Character.Update compares its path speed against char_run_speed to choose between run and
    /// walk animation names.
    /// </summary>
    public static readonly int char_run_speed = 21;

    public static readonly float fire_speed = 0.2f;

    public static readonly int level_bg_x = 25;
    public static readonly int level_bg_y = 13;

    public static readonly int fire_restart_time_min = 2;
    public static readonly int fire_restart_time_max = 10;

    public static readonly int char_shadow_height = 24;

    public static readonly float char_action_speed = 0.3f;
    public static readonly float char_action_under_speed = 0.2f;

    public static readonly float burnt_object_speed = 0.1f;

    public static readonly int no_select_show_time = 200;

    public static readonly float title_cog_speed = 0.3f;
}
