// The scenes, built in code as Unity would load them: only the objects that the scripts find or are
// wired to, named after the field or the name they are found by. Textures are blank, named for what they show.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes {
    /// <summary>
    /// One level-select button is made per name, in this order, by LevelSelect.
    /// </summary>
    static readonly string[] stunts = { "Tunnel", "Leap", "Jump", "360", "Time" };

    /// <summary>
    /// Called by PlayerLoop.LoadLevel while its building flag is set, so scripts added here get
    /// Awake only after the whole scene exists and its fields are wired. Scene 0 builds the menu, 6
    /// the level select and 7 the car select; every other number builds a stunt scene.
    /// </summary>
    public static void Build(int scene)
    {
        GameObject camera = Obj("Main Camera");
        camera.AddComponent<Camera>();
        if (scene == 0)
            Menu(camera);
        else if (scene == 6)
            LevelSelect();
        else if (scene == 7)
            CarSelect();
        else
            Stunt(scene, camera);
    }

    /// <summary>
    /// A hidden object, or one under a hidden parent, is skipped by GameObject.Find but can still
    /// be reached through the fields it is wired to.
    /// </summary>
    static GameObject Obj(string name, bool active = true, GameObject parent = null)
    {
        GameObject gameObject = new GameObject(name);
        gameObject.SetActive(active);
        if (parent != null)
            gameObject.transform.parent = parent.transform;
        return gameObject;
    }

    /// <summary>
    /// Returns the object, not the new component, so calls chain onto one object; enabled only
    /// matters for Behaviours, and a Collider ignores it.
    /// </summary>
    static GameObject With<T>(this GameObject gameObject, bool enabled = true) where T : Component, new()
    {
        if (gameObject.AddComponent<T>() is Behaviour behaviour)
            behaviour.enabled = enabled;
        return gameObject;
    }

    // The scenes' own tweens start off, to be played by the scripts.
    static GameObject Tweened<T>(this GameObject gameObject) where T : Tween, new()
    {
        return gameObject.With<T>(false);
    }

    static GameObject Label(string name, string text)
    {
        GameObject gameObject = Obj(name);
        gameObject.AddComponent<Text>().text = text;
        return gameObject;
    }

    /// <summary>
    /// Names count from 1: Textures("Stunt", 3) gives Stunt 1, Stunt 2 and Stunt 3 at indices 0 to
    /// 2.
    /// </summary>
    static Texture[] Textures(string name, int count)
    {
        return Enumerable.Range(1, count).Select(i => new Texture(name + " " + i)).ToArray();
    }

    static void Menu(GameObject camera)
    {
        camera.With<SmoothFollow>(false);
        // This AudioSource is handed below to SplashCarCol as BGSound.
        GameObject music = Obj("BGsound").With<AudioSource>().With<DontDestroy>();
        GameObject gameObject = Obj("MainMenu");
        MainMenu menu = gameObject.AddComponent<MainMenu>();
        // The tap sound sits on the MainMenu object beside the script.
        menu.btnTap = gameObject.AddComponent<AudioSource>();
        // The one hidden blackImage is shared by MainMenu and SplashCarCol.
        menu.blackImage = Obj("blackImage", false).With<RawImage>();
        // Two TweenPosition components on one object; GetComponent<TweenPosition> gives the first
        // added.
        menu.Logo = Obj("Logo").Tweened<TweenPosition>().Tweened<TweenPosition>();
        menu.PlayBtn = Obj("PlayBtn").Tweened<TweenPosition>();
        menu.RateBtn = Obj("RateBtn").Tweened<TweenPosition>();
        menu.MoreBtn = Obj("MoreBtn").Tweened<TweenPosition>();
        menu.tapText = Label("tapText", "Tap to start");
        menu.CameraMain = camera;
        menu.MoveOBJ = Obj("MoveOBJ").With<SWS.splineMove>(false);
        menu.LoadingImg = Obj("LoadingImg", false);
        // The Car carries coll, a Collider and, added next, SplashCarCol, which is wired to the
        // same blackImage, menu object and car.
        menu.Car = Obj("Car").With<coll>().With<Collider>();
        SplashCarCol splash = menu.Car.AddComponent<SplashCarCol>();
        splash.blackImage = menu.blackImage;
        splash.MainMenu = gameObject;
        splash.Car = menu.Car;
        splash.BGSound = music.GetComponent<AudioSource>();
        // Not wired to any field; these exist only to be found by name.
        Obj("ColliderTop").With<Collider>();
        Obj("ColliderDown").With<Collider>();
    }

    static void LevelSelect()
    {
        GameObject gameObject = Obj("LevelSelection");
        LevelSelection selection = gameObject.AddComponent<LevelSelection>();
        selection.btnTap = gameObject.AddComponent<AudioSource>();
        selection.levelselectLogo = Obj("levelselectLogo").With<RawImage>();
        selection.BG1 = Obj("BG1").With<RawImage>();
        selection.BG2 = Obj("BG2").With<RawImage>();
        selection.BGS = Textures("Background", 5);
        selection.Levels = stunts.Select(name =>
        {
            // Each button gets an Image and two disabled TweenPositions. Its children are lock,
            // shown, then done 1 to done 5, hidden, so GetChild(0) is the lock and GetChild(n) the
            // done mark for level n.
            GameObject stunt = Obj(name).With<Image>().Tweened<TweenPosition>().Tweened<TweenPosition>();
            Obj("lock", true, stunt);
            for (int level = 1; level <= 5; level++)
                Obj("done " + level, false, stunt);
            return stunt;
        }).ToArray();
        selection.StuntLogo = Obj("StuntLogo").With<RawImage>();
        selection.StuntBG = Obj("StuntBG").With<RawImage>();
        selection.StuntLevelImage = Obj("StuntLevelImage").With<RawImage>();
        // Five textures each for the stunt backgrounds and for each stunt's levels, named Stunt 1
        // to Stunt 5 and so on.
        selection.StungBGTextures = Textures("Stunt", 5);
        selection.TunnelLevelTextures = Textures("Tunnel level", 5);
        selection.LeapLevelTexture = Textures("Leap level", 5);
        selection.JumpLevelTextures = Textures("Jump level", 5);
        selection._360LeveTextures = Textures("360 level", 5);
        selection.TimeLevelTextures = Textures("Time level", 5);
        // StuntLockImage and the left button start hidden, the right button shown.
        selection.StuntLockImage = Obj("StuntLockImage", false);
        selection.StuntBtnLeft = Obj("StuntBtnLeft", false);
        selection.StuntBtnRight = Obj("StuntBtnRight");
        selection.LoadingBG = Obj("LoadingBG", false).With<RawImage>();
        Obj("GoNextScene");
    }

    static void CarSelect()
    {
        GameObject gameObject = Obj("CarSelection");
        CarSelection selection = gameObject.AddComponent<CarSelection>();
        selection.btnTap = gameObject.AddComponent<AudioSource>();
        // Car1 to Car4, all shown, sit at indices 0 to 3; CarSpecsImages and PriceImageText also
        // hold four textures, one per index.
        selection.Cars = Enumerable.Range(1, 4).Select(i => Obj("Car" + i)).ToArray();
        selection.CarSpecsImages = Textures("Car specs", 4);
        selection.CarSpecs = Obj("CarSpecs").With<RawImage>().Tweened<TweenPosition>();
        selection.LeftBtn = Obj("LeftBtn");
        selection.RightBtn = Obj("RightBtn");
        // The unlock and purchase buttons and the price image start hidden.
        selection.UnlockBtn = Obj("UnlockBtn", false);
        selection.PurchaseBtn = Obj("PurchaseBtn", false);
        selection.PriceImage = Obj("PriceImage", false).With<RawImage>();
        selection.GoBtn = Obj("GoBtn");
        selection.PriceImageText = Textures("Price", 4);
        // The popups are shown objects whose TweenScale starts disabled.
        selection.UnlockPopup = Obj("UnlockPopup").Tweened<TweenScale>();
        selection.PurchasePopup = Obj("PurchasePopup").Tweened<TweenScale>();
        selection.NoCoinsPopup = Obj("NoCoinsPopup").Tweened<TweenScale>();
        selection.CoinsText = Label("CoinsText", "");
        selection.LoadingBG = Obj("LoadingBG", false).With<RawImage>();
        selection.LoadingBGS = Textures("Loading", 5);
    }

    static void Stunt(int scene, GameObject camera)
    {
        camera.With<VehicleCamera>();
        Obj("START");
        for (int i = 1; i <= 4; i++)
            Obj("Car" + i).With<VehicleControl>().With<AudioSource>().With<Collider>().tag = "CarCollider";
        GameManager manager = Obj("GameManager").AddComponent<GameManager>();
        manager.timer = Label("timer", "00:00");
        manager.averageSpeed = Label("averageSpeed", "0");
        manager.Three2OneText = Label("Three2OneText", "").Tweened<TweenScale>();
        manager._321Images = Textures("Countdown", 3);
        manager.AVGBar = Obj("AVGBar", false);
        Obj("NOS");
        Obj("SuccessSound").With<AudioSource>();
        Obj("UnityAds").With<UnityAds>();

        UIManager ui = Obj("UIManager").AddComponent<UIManager>();
        ui.gameplayUIPanel = Obj("gameplayUIPanel");
        // The three main panels tween by TweenScale and the seven rotate panels by TweenRotation;
        // all start disabled.
        ui.PauseUIPanel = Obj("PauseUIPanel").Tweened<TweenScale>();
        ui.LevelPassPanel = Obj("LevelPassPanel").Tweened<TweenScale>();
        ui.LevelFailPanel = Obj("LevelFailPanel").Tweened<TweenScale>();
        ui.Volrotatepanel = Obj("Volrotatepanel").Tweened<TweenRotation>();
        ui.SureHomeRotatePanel = Obj("SureHomeRotatePanel").Tweened<TweenRotation>();
        ui.RestartRotatePanel = Obj("RestartRotatePanel").Tweened<TweenRotation>();
        ui.SureHomeSuccessRotatePanel = Obj("SureHomeSuccessRotatePanel").Tweened<TweenRotation>();
        ui.SureNextSuccessRotatePanel = Obj("SureNextSuccessRotatePanel").Tweened<TweenRotation>();
        ui.SureHomeFailRotatePanel = Obj("SureHomeFailRotatePanel").Tweened<TweenRotation>();
        ui.SureRetryFailRotatePanel = Obj("SureRetryFailRotatePanel").Tweened<TweenRotation>();
        // Six buttons, each with an Image and a disabled TweenPosition.
        ui.GoHomeBtn = Obj("GoHomeBtn").With<Image>().Tweened<TweenPosition>();
        ui.GoRestartBtn = Obj("GoRestartBtn").With<Image>().Tweened<TweenPosition>();
        ui.GoHomeSuccessBtn = Obj("GoHomeSuccessBtn").With<Image>().Tweened<TweenPosition>();
        ui.GoNextLevelSuccessBtn = Obj("GoNextLevelSuccessBtn").With<Image>().Tweened<TweenPosition>();
        ui.GoHomeFailBtn = Obj("GoHomeFailBtn").With<Image>().Tweened<TweenPosition>();
        ui.GoRetryFailBtn = Obj("GoRetryFailBtn").With<Image>().Tweened<TweenPosition>();
        ui.LoadingImg = Obj("LoadingImg", false);
        foreach (string button in new[] { "volume", "homePause", "restartPause", "homePass", "NextPass", "homeFail", "restartFail" })
            Obj(button).tag = button;

        // Five holders, level 1 to level 5, all shown. Since GameObject.Find returns the first
        // shown match in creation order, a lookup of "ending" or "rotor" gives level 1's.
        for (int level = 1; level <= 5; level++)
        {
            GameObject holder = Obj("level " + level);
            Obj("aistart", true, holder).With<AIStartCheck>();
            Obj("ending", true, holder).With<EndingCollision>();
            Obj("rotor", true, holder).With<RotorScript>();
            // The extra children depend on the scene: 1 a tunnel, 2 blockage and fall, 3 the AVG
            // marker and jumpend, 4 a ring, and any other stunt scene the Lap marker and Boost.
            if (scene == 1)
                Obj("tunnel", true, holder).With<TunnelCollision>();
            else if (scene == 2)
            {
                Obj("blockage", true, holder).With<BlockageCollision>();
                Obj("fall", true, holder).With<LevelFailException>();
            }
            else if (scene == 3)
            {
                // The number is built into the name: level 1 gives AVG:50, level 5 AVG:90.
                Obj("AVG:" + (40 + 10 * level), true, holder);
                Obj("jumpend", true, holder).With<JumpAvgEnd>();
            }
            else if (scene == 4)
            {
                GameObject ring = Obj("road ring", true, holder);
                GameObject top = Obj("ringtop", true, ring).With<RingTop>();
                // RingEnd is wired to the ringtop of the same ring, and both are children of road
                // ring.
                Obj("ringend", true, ring).AddComponent<RingEnd>().RingtopObject = top;
            }
            else
            {
                // Level 1 gives Lap:0.35, level 2 Lap:0.40, level 5 Lap:0.55.
                Obj("Lap:0." + (30 + 5 * level), true, holder);
                Obj("Boost", true, holder);
            }
        }
    }
}
