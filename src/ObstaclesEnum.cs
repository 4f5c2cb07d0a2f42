/// <summary>
/// Obstacle kinds; bouncer_circle is 3 here but 4 in PrefabEnum, so conversion has to go by name.
/// </summary>
public enum ObstaclesEnum
{
    bar_st_h
    , bar_long
    , bar_dy_h
    , bouncer_circle 
    , diamond_sm 
    , holders 
    , rotator_gap 
    , bouncer_triangle
    , ballOnlyBarSm
    , ballOnlyBarBg
}
