/// <summary>
/// Player lifecycle states.
/// </summary>
public enum PlayerState{
    initing,
    normal,
    idle,
    dead,
    pause
}

public enum TutorialType
{
    slide,//左右移动
    jump,//上跳
    turn,//转弯
    tilt//前倾（滑板）
}
