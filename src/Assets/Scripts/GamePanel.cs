/*
 * Runs a stepped machine-operating demo: GamePanel keeps the current step index, enables only the
 * button whose GameObject name matches Global.StepArray at that step, plays the clip from
 * Global.AnimationName at the same index, and shows Global.GameTip text. Each click of the enabled
 * button advances the step, and after the last step it wraps to 0. MouseMachine spins its object
 * around an axis from horizontal mouse drags and keeps spinning for a while after release.
 * TipsTool only switches its own GameObject on or off.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

#region 游戏界面的操作

public class GamePanel : MonoBehaviour
{
    // 显示提示信息
    [SerializeField]
    private Text m_screenText;
    // 所有按钮
    [SerializeField]
    private Button[] m_btnArray;

    [SerializeField]
    private Animation m_animation;

    // 默认是从第0步开始。
    int m_step;
    void Start()
    {
        ScreenShow(m_step);
        // With step 0, only the button named "start" is interactable.
        CanClick(Global.StepArray[m_step]);
    }

    void Update()
    {

    }


    /// <summary>
    /// 按钮被点击
    /// </summary>
    /// <param name="currentObject"></param>
    public void ClickBtn(GameObject currentObject)
    {
        Debug.Log("点击了哪个按钮： " + currentObject.name);

        // 切换动画
        if (m_step < Global.StepArray.Length - 1)
        {
            // 步骤数增加
            m_step++;
            // Indices 1 and 2 hold empty names, so steps 1 and 2 play nothing; step 3 plays "Take
            // 001". When the step wraps from 8 to 0, no animation is played.
            PlayAnimation(Global.AnimationName[m_step]);
        }
        else
        {
            // 流程完成从第0步开始;
            m_step = 0;
        }

        CanClick(Global.StepArray[m_step]);
        // 找到对应的屏幕上的内容
        ScreenShow(m_step);
    }

    /// <summary>
    /// 让按钮可以点击，并且其他按钮不能点击
    /// </summary>
    /// <param name="btnEnum"></param>
    public void CanClick(GameBtnEnum btnEnum)
    {
        // 设置对应编号的按钮可用
        foreach (Button item in m_btnArray)
        {
            
            // Matching is by exact name, so every button whose GameObject name equals the enum
            // member name is enabled; if no name matches, all buttons end up disabled.
            if (btnEnum.ToString() == item.gameObject.name)
            {
                item.interactable = true;
            }
            else
            {
                // 关闭其他按钮
                item.interactable = false;
            }


        }
    }

    /// <summary>
    /// 屏幕显示的内容
    /// </summary>
    /// <param name="step"></param>
    public void ScreenShow(int step)
    {// 防止索引溢出
        // GameTip has 4 entries, so steps 3 to 8 all show the last tip, index 3.
        if (step >= Global.GameTip.Length)
        {
            step = Global.GameTip.Length - 1;
        }
        m_screenText.text = Global.GameTip[step];
    }


    /// <summary>
    /// 动画控制器播放动画
    /// </summary>
    /// <param name="clipName"></param>
    public void PlayAnimation(string clipName)
    {
        // Skips Animation.Play for empty or null names, which AnimationName uses for steps with no
        // clip.
        if (!string.IsNullOrEmpty(clipName))
        {
            m_animation.Play(clipName);
        }

    }



}


#endregion



#region 这个类是暂时控制台的用来做案例的类
/// <summary>
/// 控制台案例的一些数据
/// </summary>
public class Global
{
    /// <summary>
    /// 点击按钮的顺序
    /// </summary>
    public static GameBtnEnum[] StepArray = new GameBtnEnum[]{
        GameBtnEnum.start,          // 1：启动机器
        GameBtnEnum.heat,           // 2：加热
        GameBtnEnum.closeModel,     // 3：关合模具
        GameBtnEnum.injection_front,// 4：射台前进
        GameBtnEnum.screw,          // 5：SCREW

        // -----------演示结束---------------

        GameBtnEnum.openModel,      // 6：开合模具
        GameBtnEnum.pushOut,        // 7：推出
        GameBtnEnum.injection_back, //8：射台后退
        GameBtnEnum.stop            // 9：关机
    };
    /// <summary>
    /// 屏幕上的内容
    /// </summary>
    public static string[] GameTip = {
        "机器状态显示器\n现在<color=#FF0000FF>停止状态</color>",       // 0
        "当前状态:\n机器<color=#00FF56FF>运行中</color>",            // 1
        "当前状态:\n机器运行中\n<color=#FFCE00FF>正在加热</color>",  // 2
        "当前温度:216~220\n可以加工"    // 3

    };
    /// <summary>
    /// 动画的名称
    /// </summary>
    public static string[] AnimationName = {
        string.Empty,
        string.Empty,
        string.Empty,
        "Take 001",
        "Take 002",
        "Take 003",
        "Take 004",
        "Take 005",
        "Take 006",

    };
}
#endregion

#region 机器转动
public class MouseMachine : MonoBehaviour
{

    Vector3 StartPosition;   // 起始点
    Vector3 previousPosition;   // 上一个点
    Vector3 offset;       // 上一个点与当前的点的差值

    Vector3 finalOffset;  // 初始点与现在点的差值
    Vector3 eulerAngle;   // 本体的欧拉角

    // 滑动
    bool isSlide;     // 是否滑动
    float angle;     // 滑动时的角度

    // 临时变量
    Vector3 m_tempVector;



    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // 强迫症的做法
        m_tempVector = new Vector3(Input.mousePosition.x, 0, 0);

        // 按下
        if (Input.GetMouseButtonDown(0))
        {
            StartPosition = m_tempVector;
            previousPosition = m_tempVector;
        }

        // 持续按下
        if (Input.GetMouseButton(0))
        {
            offset = m_tempVector - previousPosition;
            previousPosition = m_tempVector;
            // Only mouse x is kept, so offset is (dx,0,0), and its cross product with forward is
            // (0,-dx,0): dragging 10 pixels right turns 10 degrees about world -Y, and dragging
            // left reverses the direction.
            this.transform.Rotate(Vector3.Cross(offset, Vector3.forward).normalized, offset.magnitude, Space.World);
        }

        // 抬起
        if (Input.GetMouseButtonUp(0))
        {
            // Uses the total drag from press to release, not the last frame's offset, to set the
            // axis and strength of the spin after release.
            finalOffset = m_tempVector - StartPosition;
            isSlide = true;
            angle = finalOffset.magnitude;

        }

        // 是否需要滑动
        if (isSlide)
        {
            // 物体的旋转
            this.transform.Rotate(Vector3.Cross(finalOffset, Vector3.forward).normalized, angle * 2 * Time.deltaTime, Space.Self);

            // Each frame spins by angle*2*deltaTime degrees in local space, then lowers angle by a
            // fixed 5 per frame regardless of frame time. After a 100-pixel drag it reaches 0 in
            // 20 frames; a value that steps past zero is set back to 0 on the next frame.
            if (angle > 0)
            {
                angle -= 5f;                       //值越大   滑动的越少
            }
            else
            {
                angle = 0;
            }
        }
    }


}

#endregion

#region 提示器的操作
public class TipsTool : MonoBehaviour
{
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// 显示提示器
    /// </summary>
    public void Show()
    {
        // Show and Hide change only this object's active state, so children go hidden or visible
        // with it.
        gameObject.SetActive(true);
    }

    /// <summary>
    /// 隐藏提示器
    /// </summary>
    public void Hide()
    {
        gameObject.SetActive(false);
    }


}
#endregion

/// <summary>
/// 游戏的按钮命名
/// </summary>
public enum GameBtnEnum
{
    /// <summary>
    /// The enum member names are what CanClick compares with button GameObject names, so renaming a
    /// member means renaming the matching button too.
    /// </summary>
    stop,            // 停止
    start,           // 启动    
    heat,            // 加热
    charge,          // 充料

    openModel,       // 动模具开合模
    closeModel,      // 定模具开合模
    injection_back,  // 射台后退
    injection_front, // 射台前进
    screw,           // 充料 旋转
    locate_back,     // 动模具后退定位
    locate_front,    // 动模具前进定位
    pushOut,         //模芯前进
}
