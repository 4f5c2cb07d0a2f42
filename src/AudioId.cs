/// <summary>
/// Three sound identifiers, numbered 0 to 2 in declared order.
/// </summary>
public enum AudioId {
 
    heart,
    bottomBarPU,
    pauseClick,
}
