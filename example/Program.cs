/*
 * Builds the objects a Unity scene would load (a panel, a screen text, one button per GameBtnEnum
 * name, a machine with an Animation and a MouseMachine, and a tips object) and then drives them
 * from console lines. Main handles drag and tips commands itself, treats any other line as a
 * button name, and prints the scene after each line.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 代替 Unity 的场景：创建控制台、机器和提示器，并像加载场景那样连接起来
/// </summary>
public class Scene
{
    public GamePanel Panel;
    public Text ScreenText;
    public Button[] Buttons;
    public Animation MachineAnimation;
    public MouseMachine Machine;
    public TipsTool Tips;

    public Scene()
    {
        Panel = new GameObject("GamePanel").AddComponent<GamePanel>();
        ScreenText = new GameObject("screenText").AddComponent<Text>();
        // Each button's object name is its GameBtnEnum name, and Click and Clickable match buttons
        // by that name.
        Buttons = Enum.GetNames(typeof(GameBtnEnum)).Select(name => new GameObject(name).AddComponent<Button>()).ToArray();
        var machine = new GameObject("machine");
        MachineAnimation = machine.AddComponent<Animation>();
        Machine = machine.AddComponent<MouseMachine>();
        Tips = new GameObject("tips").AddComponent<TipsTool>();
        // 场景加载时设置 [SerializeField] 字段
        SetField("m_screenText", ScreenText);
        SetField("m_btnArray", Buttons);
        SetField("m_animation", MachineAnimation);
        // The first frame calls Start on every active behaviour, so it must come after the fields
        // are set.
        Engine.Frame();
    }

    /// <summary>
    /// If GetField can't find the name, it gives null, and SetValue then throws
    /// NullReferenceException.
    /// </summary>
    void SetField(string name, object value) =>
        typeof(GamePanel).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(Panel, value);

    /// <summary>
    /// 点击按钮；不可点击的按钮不发送点击，返回 false
    /// </summary>
    public bool Click(string name)
    {
        var button = Buttons.FirstOrDefault(item => item.gameObject.name == name);
        if (button == null || !button.interactable) return false;
        Panel.ClickBtn(button.gameObject);
        return true;
    }

    /// <summary>
    /// 在第一个位置按下，每帧移到下一个位置，抬起，然后运行到滑动停止
    /// </summary>
    public void Drag(float[] xs)
    {
        // Setting the press before the first frame makes that frame report GetMouseButtonDown, and
        // each x is held for exactly one frame.
        Input.mousePressed = true;
        foreach (var x in xs)
        {
            Input.mousePosition = new Vector3(x, 0, 0);
            Engine.Frame();
        }
        Input.mousePressed = false;
        System.Numerics.Quaternion before;
        // The first pass is the release frame, and the loop ends at the first frame that leaves
        // the rotation exactly unchanged.
        do
        {
            before = Machine.transform.rotation;
            Engine.Frame();
        } while (Machine.transform.rotation != before);
    }

    public string[] Clickable() =>
        Buttons.Where(item => item.interactable).Select(item => item.gameObject.name).ToArray();

    public override string ToString() =>
        $"屏幕: {ScreenText.text}\n可点击: {string.Join(" ", Clickable())}\n动画: {MachineAnimation.clip}\n" +
        $"机器旋转: {Machine.transform.rotation}\n提示器: {(Tips.gameObject.activeSelf ? "显示" : "隐藏")}";
}

public static class Program
{
    static void Main()
    {
        var scene = new Scene();
        Console.WriteLine(scene);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            // After Trim, a bare "drag" loses its trailing space, so it falls through and is tried
            // as a button name.
            if (line.StartsWith("drag "))
            {
                try
                {
                    // Parsing finishes in ToArray before Drag runs, so a token that is not a
                    // number throws FormatException while the mouse state is still untouched.
                    scene.Drag(line.Split(' ', StringSplitOptions.RemoveEmptyEntries).Skip(1).Select(float.Parse).ToArray());
                }
                catch (FormatException)
                {
                    Console.WriteLine("drag X1 X2 …");
                }
            }
            else if (line == "tips show") scene.Tips.Show();
            else if (line == "tips hide") scene.Tips.Hide();
            else if (!scene.Click(line)) Console.WriteLine($"{line} 现在不能点击");
            Console.WriteLine(scene);
        }
    }
}
