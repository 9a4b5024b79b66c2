// The host's part of the scene: builds the objects, components, field links and button links that
// the Unity scene would hold for the game's scripts. Sprites and audio clips are blank
// placeholders made here. Positions are canvas units from the centre of a 1080 x 1920 canvas.
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Build makes every object through N, so each one gets a RectTransform position and size in canvas
/// units. Prefabs go through Host.MakePrefab, and script fields and click listeners are filled in
/// directly.
/// </summary>
public static class Scene
{
    /// <summary>
    /// Root sets a canvas that has a CanvasGroup to alpha 0 with raycasts off. Such canvases start
    /// unseen and untappable, whatever their order.
    /// </summary>
    static readonly Type[] Hidden = { typeof(Canvas), typeof(CanvasGroup), typeof(CanvasAlpha) };
    /// <summary>
    /// Box adds UIScale, so Root also scales these canvases to zero. That fails Game's 2-pixel size
    /// check until something scales them up.
    /// </summary>
    static readonly Type[] Box = { typeof(Canvas), typeof(CanvasGroup), typeof(CanvasAlpha), typeof(UIScale), typeof(CanvasMessageMox) };

    // ---- small builders ----

    static GameObject N(string name, GameObject parent, float x, float y, float w, float h, params Type[] types)
    {
        var go = new GameObject(name);
        // Passing false keeps the anchored position relative to the parent, so x and y below are
        // offsets inside the parent.
        if (parent != null) go.transform.SetParent(parent.transform, false);
        var rt = go.GetComponent<RectTransform>();
        rt.anchoredPosition3D = new Vector3(x, y, 0);
        rt.sizeDelta = new Vector2(w, h);
        // Components are added after position and size are set, in the order given.
        foreach (var t in types) go.AddComponent(t);
        return go;
    }

    static GameObject Root(string name, int order, Type[] types, params Type[] more)
    {
        // Every root spans the full 1080 × 1920 canvas at the origin.
        var go = N(name, null, 0, 0, 1080, 1920, types);
        foreach (var t in more) go.AddComponent(t);
        // A negative order makes Game.Visible treat everything on that canvas as hidden.
        go.GetComponent<Canvas>().sortingOrder = order;
        var group = go.GetComponent<CanvasGroup>();
        if (group != null) { group.alpha = 0; group.blocksRaycasts = false; }
        if (go.GetComponent<UIScale>() != null) go.transform.localScale = Vector3.zero;
        return go;
    }

    static GameObject Label(string name, GameObject parent, float x, float y, string text, params Type[] more)
    {
        var go = N(name, parent, x, y, 600, 100, typeof(Text));
        go.GetComponent<Text>().text = text;
        // Turning raycastTarget off keeps labels out of Game's tap targets, so text never hides a
        // button from Hit.
        go.GetComponent<Text>().raycastTarget = false;
        foreach (var t in more) go.AddComponent(t);
        return go;
    }

    static GameObject Btn(string name, GameObject parent, float x, float y, string text, params Type[] more)
    {
        // Each button is 200 × 120 with an Image and a Button. Its sprite is named after the
        // button, and the optional label is a child named "Text".
        var go = N(name, parent, x, y, 200, 120, typeof(Image), typeof(Button));
        go.GetComponent<Image>().sprite = Blank(name);
        foreach (var t in more) go.AddComponent(t);
        if (text != null) Label("Text", go, 0, 0, text);
        return go;
    }

    static GameObject Img(string name, GameObject parent, float x, float y, float w, float h, params Type[] more)
    {
        var go = N(name, parent, x, y, w, h, typeof(Image));
        go.GetComponent<Image>().sprite = Blank(name);
        foreach (var t in more) go.AddComponent(t);
        return go;
    }

    static void Transparent(GameObject go)
    {
        var g = go.GetComponent<Graphic>();
        // Alpha 0 is below Game's 0.05 threshold, so the graphic is left out of Show until its
        // alpha is raised.
        g.color = new Color(1, 1, 1, 0);
    }

    static void Top(GameObject go)
    {
        var rt = go.GetComponent<RectTransform>();
        // With top-centre anchors, the anchored y counts down from the parent's top edge instead
        // of from its centre.
        rt.anchorMin = rt.anchorMax = new Vector2(0.5f, 1);
    }

    static GameObject Prefab(GameObject go) => Host.MakePrefab(go);

    /// <summary>
    /// Each placeholder sprite is canvas-sized and carries the given name. Show detects red tiles
    /// only by the sprite name "TileRed".
    /// </summary>
    static Sprite Blank(string name) => new Sprite { name = name, rect = new Rect(0, 0, 1080, 1920), texture = new Texture2D(1080, 1920) };

    static GameObject Audio(string name, GameObject parent)
    {
        var go = N(name, parent, 0, 0, 0, 0, typeof(AudioSource));
        // Each audio object gets a 0.3-second clip named after the object.
        go.GetComponent<AudioSource>().clip = new AudioClip { name = name, length = 0.3f };
        return go;
    }

    static GameObject Particle(string name, GameObject parent) => N(name, parent, 0, 0, 10, 10, typeof(ParticleSystem));

    /// <summary>Fills each ParticleSystem* field of a script with a particle object under parent.</summary>
    static void Particles(Component script, GameObject parent)
    {
        // Only public GameObject fields whose names start with "ParticleSystem" are filled. Each
        // new particle object takes the field's name.
        foreach (var f in script.GetType().GetFields())
            if (f.FieldType == typeof(GameObject) && f.Name.StartsWith("ParticleSystem")) f.SetValue(script, Particle(f.Name, parent));
    }

    static void Link(GameObject button, Component target, string method) =>
        button.GetComponent<Button>().onClick.AddPersistentListener(target, method);

    static GameObject Counted(string name, GameObject parent, float x, Type type, string price)
    {
        // Counted buttons sit on the bottom row at y -860. A price group holds a price label and a
        // gold icon, and a count badge sits at the upper right.
        var b = Btn(name, parent, x, -860, null, type);
        var p = N("Price", b, 0, -50, 120, 40);
        Label("TextPrice", p, 20, 0, price);
        Img("ImageGold", p, -40, 0, 40, 40);
        var count = Img("ImageCount", b, 60, 50, 50, 50);
        Label("TextCount", count, 0, 0, "");
        // dynamic assigns the same six members on whichever script type is passed. A type lacking
        // any of them fails at run time when this runs.
        dynamic s = b.GetComponent(type);
        s.TextPrice = p.transform.Find("TextPrice").gameObject;
        s.ImageGold = p.transform.Find("ImageGold").gameObject;
        s.ImageCount = count;
        s.TextCount = count.transform.Find("TextCount").gameObject;
        s.sprite1 = Blank(name + "Price");
        s.sprite2 = Blank(name + "Count");
        return b;
    }

    // ---- the scene ----

    public static void Build()
    {
        // The host is reset before any object is created.
        Host.Reset();

        var camera = N("Main Camera", null, 0, 0, 0, 0, typeof(Camera));
        camera.tag = "MainCamera";
        // Camera.main finds the camera by this tag. A size of 960 makes one canvas unit equal one
        // pixel on a 1920-pixel-high screen in Game.ScreenPoint.
        camera.GetComponent<Camera>().orthographicSize = 960;

        var controlMainGo = N("ControlMain", null, 0, 0, 0, 0, typeof(ControlMain));
        var controlGameGo = N("ControlGame", null, 0, 0, 0, 0, typeof(ControlGame));
        var cm = controlMainGo.GetComponent<ControlMain>();
        var cg = controlGameGo.GetComponent<ControlGame>();

        // sound
        var soundGo = N("ControlSound", null, 0, 0, 0, 0, typeof(ControlSound));
        var cs = soundGo.GetComponent<ControlSound>();
        // Each public GameObject field of ControlSound gets an audio object named after the field.
        foreach (var f in typeof(ControlSound).GetFields())
            if (f.FieldType == typeof(GameObject)) f.SetValue(cs, Audio(f.Name, soundGo));
        // This runs after the loop, which has already filled the TileDrop and CollectCoin fields.
        // It adds their clip-picking components with 6 and 5 clips.
        cs.TileDrop.AddComponent<TileDrop>().TileDrops = Clips("TileDrop", 6);
        cs.CollectCoin.AddComponent<CollectCoin>().CollectCoins = Clips("CollectCoin", 5);
        // The letter sounds are array fields, which the GameObject-only loop skips, so eight of
        // each are filled here.
        cs.LetterSelects = new GameObject[8];
        cs.LetterDeselects = new GameObject[8];
        for (int i = 0; i < 8; i++)
        {
            cs.LetterSelects[i] = Audio("LetterSelect" + i, soundGo);
            cs.LetterDeselects[i] = Audio("LetterDeselect" + i, soundGo);
        }

        var particleGo = N("ControlParticle", null, 0, 0, 0, 0, typeof(ControlParticle));
        Particles(particleGo.GetComponent<ControlParticle>(), particleGo);

        N("GameAds", null, 0, 0, 0, 0, typeof(GameAds));

        // canvases, in the order the scene draws them
        var canvasBackground = Root("CanvasBackground", 0, Hidden, typeof(CanvasBackground));
        var canvasImagesBottom = Root("CanvasImagesBottom", -1, Hidden, typeof(CanvasImagesBottom));
        var canvasMain = Root("CanvasMain", 1, Hidden, typeof(CanvasMain));
        var canvasGameTips = Root("CanvasGameTips", -1, Hidden, typeof(CanvasGameTips));
        var canvasGame = Root("CanvasGame", -1, Hidden, typeof(CanvasGame));
        var canvasQuad = Root("CanvasQuad", -1, Hidden, typeof(CanvasQuad));
        var canvasGameText = Root("CanvasGameText", -1, Hidden, typeof(CanvasGameText));
        // This canvas gets no script of its own; CanvasGameText receives it at 547.
        var canvasGameTextButton = Root("CanvasGameTextButton", 5, Hidden);
        var canvasBuyTheme = Root("CanvasBuyTheme", -1, Hidden, typeof(CanvasBuyTheme));
        // These canvases get a ScrollRect, whose content is set later once their planes exist.
        var canvasTheme = Root("CanvasTheme", -1, Box, typeof(ScrollRect), typeof(CanvasTheme));
        var canvasLevel = Root("CanvasLevel", -1, Box, typeof(ScrollRect), typeof(CanvasLevel));
        var canvasShop = Root("CanvasShop", -1, Box, typeof(ScrollRect), typeof(CanvasShop));
        var canvasFreeCoins = Root("CanvasFreeCoins", -1, Box, typeof(CanvasFreeCoins));
        var canvasButtonDDD = Root("CanvasButtonDDD", 90, Hidden, typeof(CanvasButtonDDD));
        var canvasButtonShop = Root("CanvasButtonShop", 90, Hidden, typeof(CanvasButtonShop));
        var canvasButtonBack = Root("CanvasButtonBack", 100, Hidden, typeof(CanvasButtonBack));
        var canvasBonusWord = Root("CanvasBonusWord", -1, Hidden, typeof(CanvasBonusWord));
        // The overlay root carries its own Image and Button, so a tap anywhere on it reaches its
        // listener, linked at 611.
        var canvasBlack = Root("CanvasBlack", -1, Hidden, typeof(Image), typeof(Button), typeof(CanvasBlack));
        var canvasSettings = Root("CanvasSettings", -1, Box, typeof(CanvasSettings));
        var canvasWord = Root("CanvasWord", -1, Box, typeof(CanvasWord));
        // These three canvases have no CanvasGroup, so Root leaves them at full alpha, and their
        // contents can show from the first frame.
        var canvasAnimation1 = Root("CanvasAnimation1", 400, new[] { typeof(Canvas) });
        var canvasAnimation2 = Root("CanvasAnimation2", 401, new[] { typeof(Canvas) });
        var canvasTest = Root("CanvasTest", 500, new[] { typeof(Canvas) });

        cm.mainCamera = camera;
        cm.controlSound = soundGo;
        cm.controlGame = controlGameGo;
        cm.controlParticle = particleGo;
        cm.canvasBackground = canvasBackground;
        cm.canvasButtonBack = canvasButtonBack;
        cm.canvasButtonDDD = canvasButtonDDD;
        cm.canvasButtonShop = canvasButtonShop;
        cm.canvasMain = canvasMain;
        cm.canvasGameTips = canvasGameTips;
        cm.canvasGame = canvasGame;
        cm.canvasQuad = canvasQuad;
        cm.canvasImagesBottom = canvasImagesBottom;
        cm.canvasGameText = canvasGameText;
        cm.canvasGameTextButton = canvasGameTextButton;
        cm.canvasBlack = canvasBlack;
        cm.canvasSettings = canvasSettings;
        cm.canvasLevel = canvasLevel;
        cm.canvasShop = canvasShop;
        cm.canvasFreeCoins = canvasFreeCoins;
        cm.canvasTheme = canvasTheme;
        cm.canvasBuyTheme = canvasBuyTheme;
        cm.canvasBonusWord = canvasBonusWord;
        cm.canvasWord = canvasWord;
        cm.canvasAnimation1 = canvasAnimation1;
        cm.canvasAnimation2 = canvasAnimation2;
        cm.canvasTest = canvasTest;

        var adsGo = N("ControlAds", null, 0, 0, 0, 0, typeof(ControlAds));
        cm.controlAds = adsGo;
        adsGo.GetComponent<ControlAds>().controlMain = controlMainGo;
        adsGo.GetComponent<ControlAds>().canvasFreeCoins = canvasFreeCoins;

        // shared prefabs
        var preGold = Prefab(Img("ImageGoldCoin", null, 0, 0, 80, 80, typeof(CanvasGroup), typeof(ImageGold)));
        // With raycastTarget off, coins never become tap targets.
        preGold.GetComponent<Image>().raycastTarget = false;

        // background and themes
        var bg = canvasBackground.GetComponent<CanvasBackground>();
        var imageBackground = Img("ImageBackground", canvasBackground, 0, 0, 1080, 1920, typeof(AspectRatioFitter), typeof(AspectRatioFillView));
        bg.imageBackground = imageBackground;
        // The theme arrays run in parallel by index: name, level, price, full sprite and small
        // sprite. Index 4 is SKY.
        string[] names = { "CLASSIC", "LAKE", "FOREST", "DESERT", "SKY", "OCEAN", "CITY", "SNOW", "NIGHT" };
        bg.backgroundName = names;
        bg.Levels = new[] { "0", "10", "20", "40", "60", "90", "120", "160", "200" };
        bg.prices = new[] { "0", "300", "500", "800", "1000", "1200", "1500", "2000", "2500" };
        bg.imageBackgrounds = Array.ConvertAll(names, n => Blank("Background" + n));
        bg.imageBackgroundsSmall = Array.ConvertAll(names, n => Blank("Small" + n));
        bg.preBackgrounds = new GameObject[names.Length];
        // Only SKY gets an animated background prefab; the other entries stay null.
        bg.preBackgrounds[4] = AnimatedBackground();

        // main menu
        var main = canvasMain.GetComponent<CanvasMain>();
        main.controlMain = controlMainGo;
        main.controlSound = soundGo;
        main.imageLogo = Img("ImageLogo", canvasMain, 0, 550, 800, 300);
        main.buttonLevel = Btn("ButtonLevel", canvasMain, 0, 0, "LEVEL 1", typeof(UIAlpha), typeof(UIScaleTwo));
        main.buttonTheme = Btn("ButtonTheme", canvasMain, 0, -220, "THEME", typeof(UIAlpha), typeof(UIScaleTwo));
        // The theme button's "new" marker starts transparent, so Show does not report it at first.
        main.imageNew = Img("ImageNew", main.buttonTheme, 110, 50, 80, 50);
        Transparent(main.imageNew);
        main.buttonSetting = Btn("ButtonSetting", canvasMain, -440, -860, "SETTINGS");
        var promo = Btn("ButtonPromo", canvasMain, 0, -560, null, typeof(SmallReferences));
        promo.GetComponent<SmallReferences>().UrlApp = "https://studio.example/apps/word-piles-2";
        // The promo badge starts inactive, so Drawn skips it and its Marks name is not printed.
        Img("ImagePromoBadge", promo, 380, 60, 80, 80).SetActive(false);

        // top buttons
        var ddd = canvasButtonDDD.GetComponent<CanvasButtonDDD>();
        ddd.controlMain = controlMainGo;
        ddd.canvasMain = canvasMain;
        // ButtonLevelList and ButtonBack share the spot (-440, 860). When both canvases show,
        // Back's order of 100 beats 90 in Hit, so only ButtonBack is listed as tappable.
        ddd.buttonDDD = Btn("ButtonLevelList", canvasButtonDDD, -440, 860, "LEVELS");
        var back = canvasButtonBack.GetComponent<CanvasButtonBack>();
        back.ControlMain = controlMainGo;
        back.buttonBack = Btn("ButtonBack", canvasButtonBack, -440, 860, "BACK");
        var shopButton = canvasButtonShop.GetComponent<CanvasButtonShop>();
        shopButton.controlMain = controlMainGo;
        shopButton.canvasMain = canvasMain;
        shopButton.canvasGame = canvasGame;
        shopButton.canvasTheme = canvasTheme;
        shopButton.buttonShop = Btn("ButtonShop", canvasButtonShop, 380, 860, null, typeof(ButtonPress), typeof(PressedCircle));
        // This icon is handed to the game controller as both imageShop and imageGold, and to the
        // word list and free-coins canvas.
        var imageShop = Img("ImageShop", shopButton.buttonShop, -70, 0, 60, 60);
        shopButton.textGold = Label("TextGold", shopButton.buttonShop, 40, 0, "0");

        // tips
        var tips = canvasGameTips.GetComponent<CanvasGameTips>();
        tips.textGameTips = Label("TextGameTips", canvasGameTips, 0, 0, "", typeof(UIScaleTwo), typeof(TextGameTips));

        // bottom strip
        canvasImagesBottom.GetComponent<CanvasImagesBottom>().ImageBottom = Img("ImageBottom", canvasImagesBottom, 0, -860, 1080, 200);

        // the board's buttons
        cg.controlMain = controlMainGo;
        cg.controlSound = soundGo;
        cg.canvasAnimation1 = canvasAnimation1;
        cg.canvasAnimation2 = canvasAnimation2;
        cg.canvasButtonBack = canvasButtonBack;
        cg.canvasButtonShop = canvasButtonShop;
        cg.canvasGame = canvasGame;
        cg.canvasQuad = canvasQuad;
        cg.canvasGameText = canvasGameText;
        cg.canvasBonusWord = canvasBonusWord;
        cg.imageShop = imageShop;
        cg.imageGold = imageShop;
        cg.preGold = preGold;
        // Hint, magnifier and reset sit at x -330, -110 and 110, priced 75, 100 and 50. The bonus
        // slot at 330 completes four slots 220 apart.
        cg.buttonHint = Counted("ButtonHint", canvasGame, -330, typeof(ButtonHint), "75");
        cg.buttonMagnifier = Counted("ButtonMagnifier", canvasGame, -110, typeof(ButtonMagnifier), "100");
        cg.buttonMagnifier.AddComponent<Animation>();
        cg.buttonReset = Counted("ButtonReset", canvasGame, 110, typeof(ButtonReset), "50");
        // The Bonus holder and ButtonBonusWord occupy the same spot.
        cg.gameObjectBonus = N("Bonus", canvasGame, 330, -860, 200, 120);
        cg.buttonBonusWord = Btn("ButtonBonusWord", canvasGame, 330, -860, null, typeof(CanvasGroup), typeof(Animation), typeof(ButtonBonusWord));
        var bonusButton = cg.buttonBonusWord.GetComponent<ButtonBonusWord>();
        bonusButton.ImageProgress = Img("ImageProgress", cg.buttonBonusWord, 0, -50, 180, 20);
        bonusButton.ParticleSystemBonus = Particle("ParticleSystemBonus", cg.buttonBonusWord);
        cg.buttonWatch = N("Watch", canvasGame, 440, 760, 150, 150);
        cg.buttonWatchVideo = Btn("ButtonWatchVideo", cg.buttonWatch, 0, 0, null, typeof(ButtonWatchVideo));

        // board prefabs
        cg.preCanvas = Prefab(N("Layer", null, 0, 0, 1080, 1920, typeof(Canvas)));
        var textBonus = Prefab(Label("TextBonus", null, 0, 0, "", typeof(TextBonus)));
        // The tile prefab has an image child and a text child, each 130 × 130.
        var quad = Prefab(Img("ImageQuad", null, 0, 0, 130, 130, typeof(UIAlpha), typeof(ImageQuad)));
        Img("Image", quad, 0, 0, 130, 130, typeof(UIAlpha), typeof(UIScale));
        // The text is resized to the tile's 130 × 130 instead of Label's default 600 × 100.
        Label("Text", quad, 0, 0, "", typeof(TextAlpha)).GetComponent<RectTransform>().sizeDelta = new Vector2(130, 130);
        quad.GetComponent<ImageQuad>().preTextBonus = textBonus;
        // The sprites run in the order plain, selected, red. A visible tile showing the third one
        // is reported by Show as a TileRed mark.
        quad.GetComponent<ImageQuad>().sprite = new[] { Blank("TilePlain"), Blank("TileSelected"), Blank("TileRed") };
        cg.preQuad = quad;
        cg.preShadow1 = Prefab(Img("ImageShadow1", null, 0, 0, 130, 50, typeof(UIAlpha), typeof(ImageShadow1)));
        cg.preShadow2 = Prefab(Img("ImageShadow2", null, 0, 0, 130, 50, typeof(ImageShadow2)));
        // Both bonus count labels share one spot.
        cg.textBonusCount = Label("TextBonusCount", canvasGame, 330, -780, "");
        cg.textBonusCount2 = Label("TextBonusCount2", canvasGame, 330, -780, "");
        var item = Prefab(Img("ImageItem", null, 0, 0, 130, 130, typeof(Animation), typeof(ImageItem)));
        // The item prefab's image takes no taps.
        item.GetComponent<Image>().raycastTarget = false;
        Particles(item.GetComponent<ImageItem>(), item);
        cg.imageItem = item;

        // the word list and the level-complete screen
        var gt = canvasGameText.GetComponent<CanvasGameText>();
        gt.preGold = preGold;
        gt.imageShop = imageShop;
        gt.canvasAnimation1 = canvasAnimation1;
        gt.controlSound = soundGo;
        gt.canvasBackground = canvasBackground;
        gt.canvasGameTextButton = canvasGameTextButton;
        gt.controlMain = controlMainGo;
        gt.controlGame = controlGameGo;
        gt.textLevel = Label("TextLevel", canvasGameText, 0, 860, "", typeof(TextAlpha));
        gt.textGameTipsText = Label("TextGameTipsText", canvasGameText, 0, -200, "", typeof(UIPosition));
        // Top anchoring places these under the top edge of the text canvas.
        Top(gt.textGameTipsText);
        gt.imageSelect = Img("ImageSelect", canvasGameText, 0, -400, 600, 100, typeof(UIAlpha), typeof(Animation), typeof(ImageSelect));
        Top(gt.imageSelect);
        Transparent(gt.imageSelect);
        gt.textSelect = Label("TextSelect", gt.imageSelect, 0, 0, "", typeof(TextAlpha));
        Transparent(gt.textSelect);
        gt.imageUnbelievable = Img("ImageUnbelievable", canvasGameText, 0, -500, 600, 150, typeof(UIAlpha), typeof(UIScale), typeof(ImageAmazing));
        Top(gt.imageUnbelievable);
        // Zero scale and zero alpha keep this hidden on two counts. The same object is handed to
        // the game controller at 562.
        gt.imageUnbelievable.transform.localScale = Vector3.zero;
        Transparent(gt.imageUnbelievable);
        cg.imageUnbelievable = gt.imageUnbelievable;
        gt.textLevelComplete = Label("TextLevelComplete", canvasGameText, 0, 350, "", typeof(UIScale), typeof(TextAlpha));
        gt.textProgress = Label("TextProgress", canvasGameText, 0, 150, "", typeof(UIScale), typeof(TextAlpha));
        gt.imageProgress1 = Img("ImageProgressBack", canvasGameText, 0, 220, 700, 60, typeof(UIAlpha));
        gt.imageProgress2 = Img("ImageProgressBar", canvasGameText, 0, 220, 700, 60, typeof(UIAlpha), typeof(UIScale), typeof(ImageProgress));
        gt.imageProgress2.GetComponent<ImageProgress>().ImageProgress1 = Img("ImageProgressFill", gt.imageProgress2, 0, 0, 700, 60);
        gt.buttonNext = Btn("ButtonNext", canvasGameText, 0, -450, null, typeof(UIAlpha), typeof(Animation), typeof(ButtonNext));
        gt.textNext = Label("TextNext", gt.buttonNext, 0, 0, "", typeof(TextAlpha));
        // The Next button starts non-interactable, so Tappable omits it until a script enables it.
        gt.buttonNext.GetComponent<Button>().interactable = false;
        var next = gt.buttonNext.GetComponent<ButtonNext>();
        next.controlMain = controlMainGo;
        Particles(next, gt.buttonNext);
        // Collect sits at the same spot as Next.
        gt.buttonCollect = Btn("ButtonCollect", canvasGameText, 0, -450, null, typeof(UIAlpha), typeof(UIScale));
        gt.textCollect = Label("TextCollect", gt.buttonCollect, 0, 0, "COLLECT", typeof(TextAlpha));
        gt.imageGoldBig = Img("ImageGoldBig", canvasGameText, 0, -100, 200, 200);
        Transparent(gt.imageGoldBig);
        gt.Images = N("Images", canvasGameText, 0, -860, 1080, 200, typeof(CanvasGroup), typeof(CanvasAlpha));
        gt.imageAnimations = new GameObject[8];
        for (int i = 0; i < 8; i++)
        {
            // Eight images run along the bottom at x = -420 + 120 × i, from -420 to 420, each
            // starting transparent.
            gt.imageAnimations[i] = Img("ImageAnimation" + i, gt.Images, -420 + 120 * i, 0, 100, 100, typeof(Animation), typeof(UIAlpha), typeof(ImageAnimation));
            Transparent(gt.imageAnimations[i]);
        }
        gt.gameObjectGift = N("Gift", canvasGameText, 0, -100, 300, 300, typeof(CanvasGroup), typeof(CanvasAlpha), typeof(Animation), typeof(GameObjectGift));
        // The gift group starts at alpha 0, so both gift images and the GIFT label start below the
        // visible threshold.
        gt.gameObjectGift.GetComponent<CanvasGroup>().alpha = 0;
        var gift = gt.gameObjectGift.GetComponent<GameObjectGift>();
        gift.ImageGiftClose = Img("ImageGiftClose", gt.gameObjectGift, 0, 0, 300, 300);
        gift.ImageGiftOpen = Img("ImageGiftOpen", gt.gameObjectGift, 0, 0, 300, 300);
        Label("TextGift", gift.ImageGiftOpen, 0, -180, "GIFT");
        gift.ParticleSystemBonus = Particle("ParticleSystemGift", gt.gameObjectGift);
        gt.confenti1 = Particle("Confetti1", canvasGameText).GetComponent<ParticleSystem>();
        gt.confenti2 = Particle("Confetti2", canvasGameText).GetComponent<ParticleSystem>();
        var complete = Prefab(Img("ImageComplete", null, 0, 0, 90, 90, typeof(ImageComplete)));
        Label("TextComplete", complete, 0, 0, "").GetComponent<RectTransform>().sizeDelta = new Vector2(90, 90);
        complete.GetComponent<ImageComplete>().imageBlack = Blank("SlotBlack");
        complete.GetComponent<ImageComplete>().imageWhite = Blank("SlotWhite");
        gt.preComplete = complete;
        // The word button prefab starts at alpha 0 under its own CanvasGroup and is anchored to
        // the top.
        var wordButton = Prefab(Btn("ButtonComplete", null, 0, 0, null, typeof(CanvasGroup), typeof(Animator), typeof(UIPosition), typeof(ButtonComplete)));
        Top(wordButton);
        wordButton.GetComponent<CanvasGroup>().alpha = 0;
        Label("TextButtonComplete", wordButton, 0, 0, "");
        wordButton.GetComponent<ButtonComplete>().controlMain = controlMainGo;
        gt.preButtonComplete = wordButton;
        var canRemove = Prefab(Img("ImageCanRemove", null, 0, 0, 90, 90, typeof(ImageCanRemove)));
        Top(canRemove);
        gt.preCanRemove = canRemove;

        // dark overlay
        canvasBlack.GetComponent<CanvasBlack>().controlMain = controlMainGo;
        // Tapping anywhere on the overlay calls CanvasBack on the overlay's own script.
        Link(canvasBlack, canvasBlack.GetComponent<CanvasBlack>(), "CanvasBack");

        // settings
        var settings = canvasSettings.GetComponent<CanvasSettings>();
        settings.ControlMain = controlMainGo;
        settings.ControlSound = soundGo;
        Img("ImageSettings", canvasSettings, 0, 0, 900, 1000);
        settings.buttonSettingsClose = Btn("ButtonSettingsClose", canvasSettings, 380, 420, "CLOSE");
        var knob = Prefab(Img("ImageKnob", null, 0, 0, 96, 96));
        var knobLabel = Prefab(Label("TextToggle", null, 0, 0, ""));
        // Both toggles share the knob and label prefabs. They sit at x 200 on the rows y 200 and
        // 50, across from the MUSIC and SOUND labels at x -200.
        settings.buttonMusic = Toggle("ButtonMusic", canvasSettings, 200, knob, knobLabel);
        settings.buttonSound = Toggle("ButtonSound", canvasSettings, 50, knob, knobLabel);
        Label("TextMusic", canvasSettings, -200, 200, "MUSIC");
        Label("TextSound", canvasSettings, -200, 50, "SOUND");
        settings.buttonSupport = Btn("ButtonSupport", canvasSettings, 0, -150, "SUPPORT");
        settings.buttonPrivacy = Btn("ButtonPrivacy", canvasSettings, 0, -300, "PRIVACY");

        // bonus words
        var bw = canvasBonusWord.GetComponent<CanvasBonusWord>();
        bw.controlMain = controlMainGo;
        bw.controlSound = soundGo;
        bw.controlGame = controlGameGo;
        bw.imageBonusBox = Img("ImageBonusBox", canvasBonusWord, 0, 0, 1000, 850, typeof(UIScale));
        // The box starts at zero scale, so it and everything under it fail Game's size check until
        // it is scaled up.
        bw.imageBonusBox.transform.localScale = Vector3.zero;
        bw.buttonBonusClose = Btn("ButtonBonusClose", bw.imageBonusBox, 420, 360, "CLOSE");
        // This second bonus button sits at the same spot as the game's ButtonBonusWord, but on the
        // bonus canvas.
        bw.buttonBounsWord2 = Btn("ButtonBonusWord2", canvasBonusWord, 330, -860, null, typeof(ButtonBounsWord2));
        bw.buttonBounsWord2.GetComponent<ButtonBounsWord2>().ImageProgress = Img("ImageProgress", bw.buttonBounsWord2, 0, -50, 180, 20);
        cg.buttonBonusWord2 = bw.buttonBounsWord2;
        Label("TextBonusTitle", bw.imageBonusBox, 0, 360, "BONUS WORDS");
        bw.textBonusGold = Label("TextBonusGold", bw.imageBonusBox, 0, -360, "");
        bw.imageProgress1 = Img("ImageProgress", bw.imageBonusBox, 0, -300, 800, 30);
        // The box and the canvas both carry Buttons at the same order. A tap inside the box hits
        // the later-drawn box image and calls Nothing. A tap outside hits the canvas image added
        // at 643 and calls CanvansClose.
        bw.imageBonusBox.AddComponent<Button>().onClick.AddPersistentListener(bw, "Nothing");
        canvasBonusWord.AddComponent<Image>();
        canvasBonusWord.AddComponent<Button>().onClick.AddPersistentListener(bw, "CanvansClose");
        bw.textBonusWords = N("TextBonusWords", bw.imageBonusBox, 0, 0, 900, 600, typeof(GridLayoutGroup));
        var grid = bw.textBonusWords.GetComponent<GridLayoutGroup>();
        grid.cellSize = new Vector2(300, 80);
        grid.spacing = new Vector2(0, 20);
        // Three 300-wide columns fill the 900-wide grid exactly, with 20 units between rows.
        grid.constraintCount = 3;
        var entry = Btn("ButtonTextWord", canvasBonusWord, 0, 0, null, typeof(ButtonTextWord));
        // The entry stays inactive as a template, so Show never lists it. Each entry is linked to
        // ShowCanvasWord on its own script.
        entry.SetActive(false);
        entry.GetComponent<ButtonTextWord>().controlMain = controlMainGo;
        entry.GetComponent<ButtonTextWord>().TextWord = Label("TextWord", entry, 0, 0, "");
        Link(entry, entry.GetComponent<ButtonTextWord>(), "ShowCanvasWord");
        bw.textWordButton = entry;

        // meanings
        var word = canvasWord.GetComponent<CanvasWord>();
        word.controlMain = controlMainGo;
        Img("ImageWord", canvasWord, 0, 0, 1000, 1400);
        word.ButtonWordClose = Btn("ButtonWordClose", canvasWord, 420, 640, "CLOSE");
        word.TextWord = Label("TextWord", canvasWord, 0, 640, "");
        word.TextPlaneWord = Label("TextPlaneWord", canvasWord, 0, -100, "");

        // level list
        var level = canvasLevel.GetComponent<CanvasLevel>();
        level.imagePlane = N("ImagePlane", canvasLevel, 0, 0, 1000, 1920);
        // The same plane serves as both imagePlane and imageChapter, and it is the scroll content.
        level.imageChapter = level.imagePlane;
        canvasLevel.GetComponent<ScrollRect>().content = level.imagePlane.GetComponent<RectTransform>();
        var chapterControl = N("ChapterControl", level.imagePlane, 0, -15, 1000, 180, typeof(ChapterControl));
        Top(chapterControl);
        // The template hangs 15 units below the plane's top by its top edge and stays inactive.
        chapterControl.GetComponent<RectTransform>().pivot = new Vector2(0.5f, 1);
        chapterControl.SetActive(false);
        chapterControl.GetComponent<ChapterControl>().imageObject = ChapterCard(controlMainGo, canvasLevel);
        level.chapterControl = chapterControl;

        // shop
        var shop = canvasShop.GetComponent<CanvasShop>();
        shop.controlMain = controlMainGo;
        shop.ImagePlaneShop = N("ImagePlaneShop", canvasShop, 0, 0, 1000, 2600);
        canvasShop.GetComponent<ScrollRect>().content = shop.ImagePlaneShop.GetComponent<RectTransform>();
        shop.buttonMagnifier = cg.buttonMagnifier;
        shop.buttonHint = cg.buttonHint;
        shop.buttonReset = cg.buttonReset;
        string[] products = { "NoAds", "BigBundle", "SuperBundle", "HugeBundle", "MegaBundle", "UltimetaBundle",
            "Gold240", "Gold720", "Gold1340", "Gold2940", "Gold6240", "Gold13440", "Gold28800" };
        shop.buttons = new GameObject[products.Length];
        for (int i = 0; i < products.Length; i++)
        {
            // Products stack from y 1200 in steps of 180, so the thirteenth sits at -960, inside
            // the 2600-high plane. Labels are upper-cased, as in "GOLD240", and each button calls
            // "BuyProduct_" plus the product name on the shop.
            shop.buttons[i] = Btn("Button" + products[i], shop.ImagePlaneShop, 0, 1200 - 180 * i, products[i].ToUpper());
            Link(shop.buttons[i], shop, "BuyProduct_" + products[i]);
        }

        // free coins
        var free = canvasFreeCoins.GetComponent<CanvasFreeCoins>();
        free.controlMain = controlMainGo;
        free.controlSound = soundGo;
        free.preGold = preGold;
        free.canvasAnimation1 = canvasAnimation1;
        free.imageShop = imageShop;
        free.imageVideo = Img("ImageVideo", canvasFreeCoins, 0, 0, 900, 900);
        Label("TextFreeCoins", free.imageVideo, 0, 300, "FREE COINS");
        free.buttonVideo = Btn("ButtonVideo", free.imageVideo, 0, -250, "WATCH");
        free.buttonCloseFree1 = Btn("ButtonCloseFree1", free.imageVideo, 380, 380, "CLOSE");
        free.imageClaim = Img("ImageClaim", canvasFreeCoins, 0, 0, 900, 900);
        Label("TextClaim", free.imageClaim, 0, 300, "+20 COINS");
        free.buttonClaim = Btn("ButtonClaim", free.imageClaim, 0, -250, "CLAIM");
        free.buttonCloseFree2 = Btn("ButtonCloseFree2", free.imageClaim, 380, 380, "CLOSE");
        // The claim panel starts inactive, so only the video panel can be drawn at first.
        free.imageClaim.SetActive(false);

        // themes
        var theme = canvasTheme.GetComponent<CanvasTheme>();
        theme.controlMain = controlMainGo;
        theme.canvasMain = canvasMain;
        theme.ImagePlaneTheme = N("ImagePlaneTheme", canvasTheme, 0, 0, 1080, 2600);
        canvasTheme.GetComponent<ScrollRect>().content = theme.ImagePlaneTheme.GetComponent<RectTransform>();
        var themeControl = N("ThemeControl", theme.ImagePlaneTheme, -360, 1000, 360, 628, typeof(ThemeControl));
        // The theme control template starts inactive at (-360, 1000) on the theme plane.
        themeControl.SetActive(false);
        theme.ThemeControl = themeControl;
        var themeButton = Prefab(Btn("ButtonThemeTile", null, 0, 0, null, typeof(ButtonTheme)));
        var tb = themeButton.GetComponent<ButtonTheme>();
        tb.controlMain = controlMainGo;
        tb.canvasBackground = canvasBackground;
        tb.ImageTheme = Img("ImageTheme", themeButton, 0, 40, 300, 500);
        tb.TextName = Label("TextName", themeButton, 0, 270, "");
        tb.TextLevel = Label("TextLevel", themeButton, 0, -100, "");
        tb.ButtonUnlock = Img("ImageButtonUnlock", themeButton, 0, -250, 250, 80);
        tb.TextPrice = Label("TextPrice", tb.ButtonUnlock, 0, 0, "");
        // ImageCurrent, ImageLock and ImageNew are Marks names, so Show reports them wherever a
        // theme tile shows them.
        tb.ImageCurrent = Img("ImageCurrent", themeButton, 0, 0, 340, 600);
        tb.ImageUnlock = Img("ImageLock", themeButton, 0, 0, 120, 120);
        Label("TextLocked", tb.ImageUnlock, 0, 0, "LOCKED");
        tb.ImageNew = Img("ImageNew", themeButton, 120, 250, 80, 50);
        themeControl.GetComponent<ThemeControl>().ButtonObject = themeButton;
        // This prefab is handed to the theme control as ComingSoon.
        var soon = Prefab(Img("ImageComingSoon", null, 0, 0, 360, 628));
        Label("TextComingSoon", soon, 0, 0, "COMING SOON");
        themeControl.GetComponent<ThemeControl>().ComingSoon = soon;

        var buy = canvasBuyTheme.GetComponent<CanvasBuyTheme>();
        buy.canvasTheme = canvasTheme;
        buy.controlMain = controlMainGo;
        buy.CanvasBackground = canvasBackground;
        buy.ImagePreview = Img("ImagePreview", canvasBuyTheme, 0, 0, 1080, 1920);
        buy.ImageLogoBig = Img("ImageLogoBig", canvasBuyTheme, 0, 600, 800, 300, typeof(UIAlpha));
        buy.ImageButton = Img("ImageButtonBack", canvasBuyTheme, 0, -450, 900, 500, typeof(UIAlpha));
        buy.ImageGold = Img("ImageGold", canvasBuyTheme, -350, -350, 60, 60, typeof(UIAlpha));
        buy.TextThemePrice = Label("TextThemePrice", canvasBuyTheme, 0, -350, "", typeof(TextAlpha));
        // Yes and No sit side by side at x -200 and 200.
        buy.ButtonYes = Btn("ButtonYes", canvasBuyTheme, -200, -550, null, typeof(UIAlpha));
        buy.textYes = Label("TextYes", buy.ButtonYes, 0, 0, "YES", typeof(TextAlpha));
        buy.ButtonNo = Btn("ButtonNo", canvasBuyTheme, 200, -550, null, typeof(UIAlpha));
        buy.textNo = Label("TextNo", buy.ButtonNo, 0, 0, "NO", typeof(TextAlpha));

        // test panel
        cm.inputFieldTest = N("InputFieldTest", canvasTest, -300, -940, 300, 40, typeof(Image), typeof(InputField));
        Label("TextFPS", canvasTest, 450, -940, "", typeof(TestFPS)).GetComponent<RectTransform>().sizeDelta = new Vector2(150, 40);
        Link(Btn("ButtonTest1", canvasTest, -50, -940, "+100"), cm, "ButtonTest1");
        Link(Btn("ButtonTest2", canvasTest, 100, -940, "SKIP"), cm, "ButtonTest2");
        Link(Btn("ButtonTest3", canvasTest, 250, -940, "SOLVE"), cm, "ButtonTest3");
        // This runs last and resizes each direct child of the test canvas to 140 × 40. It
        // overrides the input field's 300 × 40 and the FPS label's 150 × 40; the buttons' inner
        // labels keep their size.
        foreach (Transform t in canvasTest.transform) t.GetComponent<RectTransform>().sizeDelta = new Vector2(140, 40);
    }

    static AudioClip[] Clips(string name, int n)
    {
        var clips = new AudioClip[n];
        // Clips are numbered from 0, for example "TileDrop0" to "TileDrop5", and each lasts 0.1
        // seconds.
        for (int i = 0; i < n; i++) clips[i] = new AudioClip { name = name + i, length = 0.1f };
        return clips;
    }

    static GameObject Toggle(string name, GameObject parent, float y, GameObject knob, GameObject label)
    {
        var go = Btn(name, parent, 200, y, null, typeof(UIToggle));
        // The toggle's 228 × 96 size replaces Btn's default 200 × 120.
        go.GetComponent<RectTransform>().sizeDelta = new Vector2(228, 96);
        var toggle = go.GetComponent<UIToggle>();
        toggle.preImage = knob;
        toggle.preText = label;
        toggle.sprite = Blank("Knob");
        return go;
    }

    static GameObject ChapterCard(GameObject controlMain, GameObject canvasLevel)
    {
        var card = Prefab(Img("ImageChapter", null, 0, 0, 1000, 180, typeof(ImageChapter)));
        // With a top pivot, the card's position marks its top edge.
        card.GetComponent<RectTransform>().pivot = new Vector2(0.5f, 1);
        card.GetComponent<ImageChapter>().controlMain = controlMain;
        card.GetComponent<ImageChapter>().canvasLevel = canvasLevel;
        var header = Btn("ButtonChapter", card, 0, -90, "CHAPTER");
        Top(header);
        // The header is 180 high and centred 90 below the top, so it fills the card's top 180
        // units.
        header.GetComponent<RectTransform>().sizeDelta = new Vector2(1000, 180);
        var levels = N("Levels", card, 0, -180, 1000, 1000);
        Top(levels);
        levels.GetComponent<RectTransform>().pivot = new Vector2(0.5f, 1);
        for (int i = 0; i < 10; i++)
        {
            // Ten level rows are centred at -50, -150, …, -950 from the list's top. Each row is 90
            // high in a 100 step, leaving 10 between rows.
            var b = Btn("Level" + (i + 1), levels, 0, -50 - 100 * i, "");
            Top(b);
            b.GetComponent<RectTransform>().sizeDelta = new Vector2(900, 90);
            Img("ImageLock", b, 380, 0, 60, 60);
            var current = N("ButtonCurrent", b, 0, 0, 900, 90, typeof(ButtonCurrent));
            Img("ImageCurrent", current, 0, 0, 900, 90);
        }
        // The level list starts inactive, so only the chapter header can be drawn.
        levels.SetActive(false);
        return card;
    }

    static GameObject AnimatedBackground()
    {
        var sky = Prefab(Img("BackgroundSky", null, 0, 0, 1080, 1920, typeof(ScrollImage)));
        var cloud1 = Img("Cloud1", sky, 0, 600, 300, 150, typeof(DynamicCloud));
        // The clouds move at opposite speeds, 0.02 and -0.03. Their names match Marks, so Show
        // reports them as marks when visible.
        cloud1.GetComponent<DynamicCloud>().cloudSpeedPercent = 0.02f;
        var cloud2 = Img("Cloud2", sky, 0, 300, 400, 180, typeof(DynamicCloud));
        cloud2.GetComponent<DynamicCloud>().cloudSpeedPercent = -0.03f;
        var birds = N("Birds", sky, 0, 400, 1080, 600, typeof(DynamicBirdController));
        // Three flocks are handed to the bird controller as its crowd.
        birds.GetComponent<DynamicBirdController>().crowd = new[] {
            Particle("Flock1", birds).GetComponent<ParticleSystem>(),
            Particle("Flock2", birds).GetComponent<ParticleSystem>(),
            Particle("Flock3", birds).GetComponent<ParticleSystem>() };
        return sky;
    }
}
