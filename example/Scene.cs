/*
 * Builds the UI hierarchy in code under a root named UIRoot, then reads text commands one per line
 * and acts on each: running frames, calling a public method on a named object, setting an event
 * value or field, opening the egg popup, or printing the active hierarchy. execute is the single
 * dispatcher. call and set find their targets by name through reflection, and they and wait
 * advance the engine one frame at a time. build must run first, since it resets the engine and
 * gives GameData the UIMgr that openEgg and show read. Results appear only as printed lines and
 * changed object state.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The start: builds the scene in code, in place of the scene file, then plays the engine's part
/// for typed commands, one a line, until the input ends or the game quits.
/// </summary>
public static class Scene
{
    public static void Main()
    {
        // build comes first because loadEmptyScene marks every earlier object destroyed, and the
        // Object equality makes those compare equal to null, so each Singleton makes a fresh
        // instance on its next use.
        Scene.build();
        Scene.run(Console.In);
    }

    public static void run(TextReader input)
    {
        string line;
        // isPlaying is tested before each read, so after a command calls Application.Quit the loop
        // stops without consuming another line; it also stops at the end of input.
        while (Application.isPlaying && (line = input.ReadLine()) != null)
        {
            Scene.execute(line);
        }
    }

    public static void build()
    {
        Engine.loadEmptyScene();
        // The root has no parent and stays active, so components added to it or to its active
        // descendants get OnEnable as they are added.
        GameObject root = Scene.add("UIRoot", null);
        UISpriteMgr spriteMgr = root.AddComponent<UISpriteMgr>();
        // UIMgr is set before the other managers are added, since openEgg and show reach the root
        // only through it.
        Singleton<GameData>.Instance.UIMgr = root;
        // Objects made inactive here get no OnEnable when components are added to them; that
        // message comes only when something later calls SetActive(true).
        spriteMgr.StartUI = Scene.add("startUI", root, false);
        spriteMgr.GameUI = Scene.add("gameUI", root);
        GameUIManager gameUI = spriteMgr.GameUI.AddComponent<GameUIManager>();
        gameUI.multipleLabel = spriteMgr.GameUI.AddComponent<UILabel>();
        gameUI.coinBuffIcon = Scene.buffIcon("coinBuffIcon", spriteMgr.GameUI);
        gameUI.petBuffIcon = Scene.buffIcon("petBuffIcon", spriteMgr.GameUI);
        Scene.add("bonusBg", spriteMgr.GameUI, false).AddComponent<BonusBgManager>();
        GameObject eventButton = Scene.sprite("eventButton", spriteMgr.GameUI).gameObject;
        eventButton.AddComponent<AnimationManager>();
        eventButton.AddComponent<EventButtonManager>();

        ExitManager exit = Scene.add("exitDialog", spriteMgr.GameUI, false).AddComponent<ExitManager>();
        exit.exitPanel = Scene.add("exitPanel", exit.gameObject);
        exit.exitText = Scene.add("exitText", exit.gameObject);
        exit.exitBg = Scene.add("exitBg", exit.gameObject);
        exit.saveButton = Scene.add("saveButton", exit.gameObject);
        exit.titleLabel = Scene.add("exitTitle", exit.gameObject).AddComponent<UILabel>();
        exit.descriptionLabel = Scene.add("exitDescription", exit.gameObject).AddComponent<UILabel>();

        spriteMgr.exitPromotionPopup = Scene.add("exitPromotionPopup", root, false);
        ExitPromotionPopupManager promotion = spriteMgr.exitPromotionPopup.AddComponent<ExitPromotionPopupManager>();
        GameObject popup = spriteMgr.exitPromotionPopup;
        promotion.bg = Scene.add("bg", popup);
        promotion.smallBg = Scene.add("smallBg", popup);
        promotion.titleLabel = Scene.add("promotionTitleLabel", popup).AddComponent<UILabel>();
        promotion.descriptionLabel = Scene.add("promotionDescription", popup).AddComponent<UILabel>();
        promotion.promotionPanel = Scene.add("promotionPanel", popup);
        promotion.promotionAnimation = Scene.sprite("promotionAnimation", promotion.promotionPanel).gameObject;
        promotion.promotionAnimation.AddComponent<AnimationManager>();
        promotion.promotionTitle = Scene.sprite("promotionTitle", promotion.promotionPanel);
        promotion.savePanel = Scene.add("savePanel", popup);
        promotion.yesNoPanel = Scene.add("yesNoPanel", popup);

        spriteMgr.rewardPanel = Scene.add("rewardPanel", root, false);
        spriteMgr.rewardPanel.AddComponent<UILabel>();
        spriteMgr.savePopup = Scene.add("savePopup", root, false);
        spriteMgr.savePopup.AddComponent<SavePopupManager>();
    }

    // Built afresh each time, as the engine instantiates the popup's prefab.
    public static void openEgg()
    {
        // Each call adds a new eggPopup under the root, and any OnEnable of its component runs as
        // it is added, before the fields below are set. Find returns the first live object with a
        // name in creation order, so an earlier popup that was not destroyed would still be the
        // one a call command reaches.
        GameObject go = Scene.add("eggPopup", Singleton<GameData>.Instance.UIMgr);
        EventEggPopupManager popup = go.AddComponent<EventEggPopupManager>();
        popup.egg = Scene.sprite("egg", go).gameObject;
        popup.completeCell = Scene.add("completeCell", go);
        popup.hammerLabel = Scene.add("hammerLabel", go).AddComponent<UILabel>();
        popup.brokenButton = Scene.sprite("brokenButton", go).gameObject;
        popup.EggBrokenPopup = Scene.add("eggBrokenPopup", go, false);
        popup.EggBrokenPopup.AddComponent<EventEggBrokenPopupManager>();
        // Every day gets three children with the same names (on, complete and check), so those
        // names are not unique for Find; list index 0 is day 1.
        for (int i = 1; i <= 7; i++)
        {
            GameObject day = Scene.add("day" + i, go);
            popup.dailyEggList.Add(new EventEggPopupManager.DailyEggInfo { on = Scene.add("on", day), complete = Scene.add("complete", day), check = Scene.add("check", day) });
        }
        // initEventEggPopup runs last, after every field and day entry it may read is in place.
        popup.initEventEggPopup();
    }

    private static GameObject add(string name, GameObject parent, bool active = true)
    {
        // The parent is set before SetActive, so the change is judged against the parent's state;
        // a null parent leaves a root object.
        GameObject go = new GameObject(name);
        go.transform.parent = parent?.transform;
        go.SetActive(active);
        return go;
    }

    private static UISprite sprite(string name, GameObject parent)
    {
        return Scene.add(name, parent).AddComponent<UISprite>();
    }

    private static BuffIconManager buffIcon(string name, GameObject parent)
    {
        UISprite icon = Scene.sprite(name, parent);
        BuffIconManager buffIcon = icon.gameObject.AddComponent<BuffIconManager>();
        buffIcon.icon = icon;
        // The gauge is a child of the icon, so hiding the icon also keeps the gauge out of show
        // and out of frames.
        buffIcon.gauge = Scene.sprite(name + "Gauge", icon.gameObject);
        icon.gameObject.SetActive(false);
        return buffIcon;
    }

    public static void execute(string line)
    {
        // Dropping empty entries lets extra spaces between words pass, and a blank line gives no
        // words and is ignored.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            return;
        }
        if (words[0] == "wait" && words.Length == 2)
        {
            // Seconds become whole frames of Time.deltaTime, rounded to the nearest: wait 1 runs
            // 50 frames and wait 0.1 runs 5, while a time under half a frame or below zero runs
            // none.
            for (int frames = (int)Math.Round(Scene.parse<float>(words[1]) / Time.deltaTime); frames > 0; frames--)
            {
                Engine.runFrame();
            }
        }
        else if (words[0] == "call" && words.Length >= 3)
        {
            // Any words after the method name become that method's arguments, one word each, so an
            // argument cannot contain a space.
            Scene.call(words[1], words[2], words.Skip(3).ToArray());
        }
        else if (words[0] == "set" && words.Length == 3)
        {
            // set needs exactly a name and one value word; any other count falls through the later
            // checks to unknown command.
            Scene.set(words[1], words[2]);
        }
        else if (line.Trim() == "open egg")
        {
            // This case compares the whole trimmed line, so it needs exactly one space between
            // open and egg, unlike the word-based cases.
            Scene.openEgg();
        }
        else if (words[0] == "show")
        {
            // show starts at the root held in GameData, so objects made outside it, such as the
            // singletons' own objects, are never printed.
            Scene.show(Singleton<GameData>.Instance.UIMgr.transform, string.Empty);
        }
        else
        {
            Console.WriteLine("unknown command: " + line);
        }
    }

    // A tap, or the game code that opens a popup; then the frame that it falls in runs.
    private static void call(string name, string methodName, string[] values)
    {
        GameObject go = GameObject.Find(name);
        if (go == null)
        {
            Console.WriteLine("no object " + name);
            return;
        }
        // The GameObject itself is tried first, then its components in the order they were added,
        // with the Transform first. The first public method with the right name and argument count
        // wins.
        foreach (object target in go.GetComponents<Component>().Prepend<object>(go))
        {
            MethodInfo method = target.GetType().GetMethods().FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length == values.Length);
            if (method != null)
            {
                // Each word goes through parse to its parameter's type, so a word that does not
                // convert throws before the method runs.
                method.Invoke(target, method.GetParameters().Select((p, i) => Scene.parse(values[i], p.ParameterType)).ToArray());
                Engine.runFrame();
                return;
            }
        }
        Console.WriteLine("no method " + methodName + " on " + name);
    }

    // An event value or icon flag by its id, else a field (a dotted path) of the data or the device.
    private static void set(string name, string value)
    {
        UserData userData = Singleton<UserData>.Instance;
        // Because ids are tried first, a name that is both an enum member and a field always sets
        // the event value or flag.
        if (Enum.IsDefined(typeof(GameData.EVENT_ID), name))
        {
            userData.setEventData(Enum.Parse<GameData.EVENT_ID>(name), Scene.parse<int>(value));
            return;
        }
        if (Enum.IsDefined(typeof(GameData.ICON_ID), name))
        {
            // The value goes through Boolean parsing, so true and false are accepted in any letter
            // case.
            userData.iconDictionary[Enum.Parse<GameData.ICON_ID>(name)] = Scene.parse<bool>(value);
            return;
        }
        string[] path = name.Split('.');
        // The holders are searched in this order, and the final null stands for Application's
        // static fields, whose lookup and set take a null target. Reading these singletons creates
        // any that do not exist yet.
        foreach (object holder in new object[] { Singleton<GameData>.Instance, userData, Singleton<LanguageMgr>.Instance, null })
        {
            object target = holder;
            FieldInfo field = (holder?.GetType() ?? typeof(Application)).GetField(path[0]);
            // Each further dotted part steps into the value of the field before it. For example,
            // buffCoin.maxTime reads GameData's buffCoin object and sets maxTime on it. A part
            // that names no field ends the walk, and the next holder is tried.
            for (int i = 1; field != null && i < path.Length; i++)
            {
                target = field.GetValue(target);
                field = target.GetType().GetField(path[i]);
            }
            if (field != null)
            {
                field.SetValue(target, Scene.parse(value, field.FieldType));
                return;
            }
        }
        Console.WriteLine("nothing is named " + name);
    }

    private static T parse<T>(string value)
    {
        return (T)Scene.parse(value, typeof(T));
    }

    private static object parse(string value, Type type)
    {
        // Enums are parsed by member name with letter case kept, and a number also parses. Other
        // types go through Convert with the invariant culture, so a decimal point is '.' whatever
        // the machine's culture.
        return type.IsEnum ? Enum.Parse(type, value) : Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
    }

    private static void show(Transform transform, string indent)
    {
        GameObject go = transform.gameObject;
        // An inactive object is skipped together with all its children, so show prints only what
        // is active in the hierarchy.
        if (!go.activeSelf)
        {
            return;
        }
        string line = indent + go.name;
        UISprite sprite = go.GetComponent<UISprite>();
        if (sprite != null)
        {
            // Fill is printed only when it is not 1, to two decimals: 0.5 prints fill=0.50.
            line += " sprite=" + sprite.spriteName + (sprite.fillAmount == 1f ? string.Empty : " fill=" + sprite.fillAmount.ToString("0.00", CultureInfo.InvariantCulture));
        }
        UILabel label = go.GetComponent<UILabel>();
        if (label != null)
        {
            line += " text=" + label.text;
        }
        // Position and scale are printed only when they differ from their starting values, zero
        // and one on every axis.
        if (!transform.localPosition.Equals(default(Vector3)))
        {
            line += " position=" + transform.localPosition;
        }
        if (!transform.localScale.Equals(new Vector3(1f, 1f, 1f)))
        {
            line += " scale=" + transform.localScale;
        }
        Console.WriteLine(line);
        foreach (Transform child in transform)
        {
            // Each level adds two spaces: a child of the root prints with two and a grandchild
            // with four.
            Scene.show(child, indent + "  ");
        }
    }
}
