// The game's two scenes, built in code as their scene files would be: every script on its object with
// the fields it reads wired, and blank placeholders named after the art they stand for.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.Video;

/// <summary>
/// Both methods run inside a scene load, after the object list is reset, so what they build makes
/// up that scene; no script's Start runs until the first frame.
/// </summary>
public static class Scenes
{
    /// <summary>Scene 0: the boot video.</summary>
    public static void Boot()
    {
        var boot = new GameObject("BootVideo", typeof(VideoPlayer), typeof(BootVid));
        boot.GetComponent<VideoPlayer>().clip = new VideoClip { name = "boot clip", length = 3 };
    }

    /// <summary>Scene 1: the game.</summary>
    public static void Game()
    {
        // The MainCamera tag is how Camera.main finds it; with its x and y at 0, a screen point
        // maps to the world point with the same x and y.
        GameObject camera = New("Main Camera", null, 0, 0, typeof(Camera));
        camera.tag = "MainCamera";
        camera.transform.localPosition = new Vector3(0, 0, -10);
        GameObject eventSystem = New("EventSystem", null, 0, 0, typeof(EventSystem));
        // The quest, stats, shop and cursor scripts share one object and are wired to each other
        // and to the UI further down.
        GameObject manager = New("GameManager", null, 0, 0, typeof(QuestManager), typeof(QuestUIManager), typeof(PlayerStats), typeof(ShopUI), typeof(CustomController));
        var quests = manager.GetComponent<QuestManager>();
        var stats = manager.GetComponent<PlayerStats>();
        var shop = manager.GetComponent<ShopUI>();
        Set(manager.GetComponent<CustomController>(), ("cursor", new Texture2D { name = "cursor" }));

        GameObject audio = New("Audio");
        AudioSource Sound(string name) => New(name, audio.transform, 0, 0, typeof(AudioSource)).GetComponent<AudioSource>();
        AudioSource click = Sound("ClickSound"), tickle = Sound("TickleSound"), throwSound = Sound("ThrowSound"),
            pop = Sound("PopSound"), music = Sound("Music"), secondMusic = Sound("SecondMusic");
        music.Play();

        // The ground's box is 20 wide and 1 high around y = -3, so its top edge is at -2.5; layer
        // 6 is the one the controller's ground mask selects.
        GameObject ground = New("Ground", null, 0, -3, typeof(BoxCollider2D));
        ground.tag = "Ground";
        ground.layer = 6;
        ground.GetComponent<BoxCollider2D>().size = new Vector2(20, 1);

        // Prefab takes the particle objects out of the scene, so they are neither updated nor
        // listed and serve only as templates to copy.
        GameObject confetti = Player.Prefab(New("Confetti", null, 0, 0, typeof(ParticleSystem)));
        confetti.GetComponent<ParticleSystem>().main.duration = 2;
        confetti.GetComponent<ParticleSystem>().main.startLifetime.constantMax = 1.5f;
        GameObject explosion = Player.Prefab(New("Explosion", null, 0, 0, typeof(ParticleSystem)));
        explosion.GetComponent<ParticleSystem>().main.duration = 1;
        explosion.GetComponent<ParticleSystem>().main.startLifetime.constantMax = 1;

        // The buddy: a ragdoll of parts side by side, its body at the origin and its feet on the ground.
        GameObject buddy = New("BubbleBuddy", null, 0, 0, typeof(TickleBubbleBuddy), typeof(DraggableRagDoll),
            typeof(HugBubbleBuddy), typeof(RagdollStandBehaviour), typeof(RagdollExplosion));
        // The body is 2 by 2 at the origin, spanning -1 to 1 on both axes; its scripts sit on the
        // object whose collider a press hits, so they get OnMouseDown.
        Rigidbody2D body = Part("Body", buddy, 0, 0, 2, 2, "bubble", typeof(MoneyOnClick), typeof(BubbleBuddyController), typeof(BubbleBuddyJump));
        // Arms sit 1.4 to either side, beyond the body's edge at 1; legs sit 0.5 to either side at
        // y = -2, their 0.9 height spanning -2.45 to -1.55.
        Rigidbody2D[] limbs =
        {
            Part("LeftArm", buddy, -1.4f, 0.2f, 0.6f, 0.3f, "arm", typeof(DistanceJoint2D)),
            Part("RightArm", buddy, 1.4f, 0.2f, 0.6f, 0.3f, "arm", typeof(DistanceJoint2D)),
            Part("LeftLeg", buddy, -0.5f, -2f, 0.4f, 0.9f, "leg", typeof(DistanceJoint2D)),
            Part("RightLeg", buddy, 0.5f, -2f, 0.4f, 0.9f, "leg", typeof(DistanceJoint2D)),
        };
        limbs[0].rotation = 30;
        limbs[1].rotation = -30;
        Rigidbody2D[] legs = { limbs[2], limbs[3] };
        // A foot point lies 0.5 below its leg's centre, at -2 - 0.5 = -2.5, level with the
        // ground's top edge.
        Transform leftFoot = New("LeftFoot", legs[0].transform, 0, -0.5f).transform;
        Transform rightFoot = New("RightFoot", legs[1].transform, 0, -0.5f).transform;
        // The confetti point is 1.2 above the body's centre, just over its top edge at 1.
        Transform confettiSpawn = New("ConfettiSpawn", body.transform, 0, 1.2f).transform;

        GameObject face = New("Face", body.transform, 0, 0.3f, typeof(SpriteRenderer), typeof(FacialAnimationController));
        var faces = face.GetComponent<FacialAnimationController>();
        // Set throws when a name is not a field of the target, so every name listed must exist on
        // the facial controller; some pairs hand one sprite to two fields, such as shockFace and
        // shockedFace.
        Sprite defaultFace = Art("default face"), shock = Art("shock face"), giggle = Art("giggle face"), dizzy = Art("dizzy face"),
            hug = Art("hug face"), wow = Art("wow face"), end = Art("end face");
        face.GetComponent<SpriteRenderer>().sprite = defaultFace;
        Set(faces, ("faceRenderer", face.GetComponent<SpriteRenderer>()), ("faceSpriteRenderer", face.GetComponent<SpriteRenderer>()),
            ("defaultFace", defaultFace), ("blinkFace", Art("blink face")), ("shockFace", shock), ("shockedFace", shock),
            ("sideFace", Art("side face")), ("giggleFace", giggle), ("tickleSmile", giggle), ("dizzyFace", dizzy), ("dizzy", dizzy),
            ("boredFace", Art("bored face")), ("hugFace", hug), ("hugSmile", hug), ("wowFace", wow), ("wow", wow),
            ("endFace", end), ("endGameFace", end), ("smile", Art("smile face")), ("finalHug", Art("final hug face")));

        // The UI.
        GameObject canvas = New("Canvas", null, 0, 0, typeof(Canvas));
        canvas.GetComponent<Canvas>().pixelRect = new Rect(0, 0, 800, 600);
        TMP_Text coins = Text("Coins", canvas, "$0");
        GameObject questList = New("QuestList", canvas.transform);
        // Six quest lines; Text returns TMP_Text, so each is cast back to the TextMeshProUGUI it
        // was built with.
        var questTexts = Enumerable.Range(1, 6).Select(i => (TextMeshProUGUI)Text("Quest" + i, questList, "")).ToList();

        GameObject tabBar = New("Tabs", canvas.transform, 0, 0, typeof(TabManager));
        var tabManager = tabBar.GetComponent<TabManager>();
        // Each listener captures its own button, so OnTabClicked learns which of the four tabs was
        // clicked; each tab has a plain and a selected sprite.
        tabManager.tabs = new[] { "Feather", "Grab", "Hug", "Confetti" }.Select(tool =>
        {
            Button button = Clickable(tool, tabBar, null);
            button.onClick.AddListener(() => tabManager.OnTabClicked(button));
            return new TabManager.TabData { button = button, defaultSprite = Art(tool + " tab"), selectedSprite = Art(tool + " tab selected") };
        }).ToArray();

        // Two items, costing 5 and 8; the same array goes to the shop, the inventory and the
        // inventory slots below, so an index means the same item in each.
        ShopItemSO[] items = { Item("Hat", "Top Hat", "A tiny top hat", 5), Item("Bowtie", "Bow Tie", "A red bow tie", 8) };
        Button shopButton = Clickable("ShopButton", canvas, shop.toggleShop);
        // The modal starts hidden, so its slot buttons are inactive in the hierarchy and the
        // button command reports them as not responding.
        GameObject shopModal = New("Shop", canvas.transform);
        shopModal.SetActive(false);
        ShopItem[] slots = items.Select((item, i) =>
        {
            // The lambda gets the item's index from Select, so Slot0 calls PurchaseItem(0), for
            // the hat, and Slot1 calls PurchaseItem(1), for the bow tie.
            Button slotButton = Clickable("Slot" + i, shopModal, () => shop.PurchaseItem(i));
            var slot = slotButton.gameObject.AddComponent<ShopItem>();
            slot.title = Text("Title", slotButton.gameObject, "");
            slot.desc = Text("Description", slotButton.gameObject, "");
            slot.cost = Text("Cost", slotButton.gameObject, "");
            slot.icon = New("Icon", slotButton.transform, 0, 0, typeof(Image)).GetComponent<Image>();
            return slot;
        }).ToArray();

        GameObject inventoryBar = New("Inventory", canvas.transform, 0, 0, typeof(Inventory));
        var inventory = inventoryBar.GetComponent<Inventory>();
        foreach (ShopItemSO item in items)
        {
            GameObject slot = New(item.name, inventoryBar.transform, 0, 0, typeof(InventoryButton));
            slot.SetActive(false);
            // Passing the slot's own name makes Clickable put the Image and Button on the slot
            // itself rather than on a new child.
            Clickable(item.name, slot, slot.GetComponent<InventoryButton>().OnTabClicked);
            GameObject tooltip = New("Tooltip", slot.transform);
            tooltip.SetActive(false);
            var icon = New("Icon", slot.transform, 0, 0, typeof(Image)).GetComponent<Image>();
            icon.sprite = item.tabIcon;
            var pressed = New("IconPressed", slot.transform, 0, 0, typeof(Image)).GetComponent<Image>();
            pressed.sprite = item.tabIconPressed;
            pressed.gameObject.SetActive(false);
            Set(slot.GetComponent<InventoryButton>(), ("tooltip", tooltip), ("tooltipText", Text("TooltipText", tooltip, item.description)),
                ("tabIcon", icon), ("tabIconPressed", pressed));
        }
        Set(inventory, ("inventoryContainer", inventoryBar.transform), ("shopItemSOs", items));

        GameObject redTint = New("RedTint", canvas.transform, 0, 0, typeof(Image));
        redTint.GetComponent<Image>().color = new Color(1, 0, 0, 0.4f);
        redTint.SetActive(false);
        // Listing RectTransform makes it the object's transform, so sizeDelta can be set; the
        // credits start 300 below the canvas origin and hidden.
        GameObject credits = New("Credits", canvas.transform, 0, -300, typeof(RectTransform), typeof(CreditsScroller), typeof(TextMeshProUGUI));
        credits.GetComponent<RectTransform>().sizeDelta = new Vector2(400, 400);
        credits.GetComponent<TMP_Text>().text = "Thanks for playing";
        credits.SetActive(false);

        GameObject sample = New("DropdownSample", canvas.transform, 0, 0, typeof(DropdownSample));
        var placeholderDropdown = New("PlaceholderDropdown", sample.transform, 0, 0, typeof(TMP_Dropdown)).GetComponent<TMP_Dropdown>();
        placeholderDropdown.value = -1;
        Set(sample.GetComponent<DropdownSample>(), ("text", Text("SelectedText", sample, "")),
            ("dropdownWithoutPlaceholder", New("Dropdown", sample.transform, 0, 0, typeof(TMP_Dropdown)).GetComponent<TMP_Dropdown>()),
            ("dropdownWithPlaceholder", placeholderDropdown));
        Clickable("SelectButton", sample, sample.GetComponent<DropdownSample>().OnButtonClick);

        var bloodVideo = New("BloodVideo", null, 0, 0, typeof(VideoPlayer)).GetComponent<VideoPlayer>();
        bloodVideo.clip = new VideoClip { name = "blood clip", length = 4 };

        // The wiring of the scripts.
        var controller = body.GetComponent<BubbleBuddyController>();
        var jump = body.GetComponent<BubbleBuddyJump>();
        Set(quests, ("questUIManager", manager.GetComponent<QuestUIManager>()));
        Set(manager.GetComponent<QuestUIManager>(), ("questTexts", questTexts), ("questManager", quests));
        Set(stats, ("coins", coins));
        // Field names are matched exactly, capitals included, so ShopButton and ShopModal must be
        // spelt as declared on ShopUI.
        Set(shop, ("ShopButton", shopButton), ("ShopModal", shopModal), ("playerStats", stats), ("shopItemSOs", items), ("shopItems", slots), ("inventory", inventory));
        Set(tabManager, ("bubbleBuddyController", controller));
        Set(body.GetComponent<MoneyOnClick>(), ("playerStats", stats), ("shop", shop), ("questManager", quests), ("body", body), ("aud", click));
        // The leftLeg and rightLeg fields receive the foot points, not the leg bodies. The mask 1
        // << 6 = 64 selects only layer 6, the ground's layer.
        Set(controller, ("tickleTool", buddy.GetComponent<TickleBubbleBuddy>()), ("dragTool", buddy.GetComponent<DraggableRagDoll>()),
            ("hugTool", buddy.GetComponent<HugBubbleBuddy>()), ("facialAnimationController", faces), ("bubbleBuddyJump", jump),
            ("questManager", quests), ("leftLeg", leftFoot), ("rightLeg", rightFoot), ("groundLayer", (LayerMask)(1 << 6)),
            ("ragdollStandBehaviour", buddy.GetComponent<RagdollStandBehaviour>()), ("body", body), ("legs", legs));
        // The jump script shares the body and legs arrays with the controller, and its confetti is
        // the template kept out of the scene.
        Set(jump, ("body", body), ("legs", legs), ("confetti", confetti), ("confettiSpawnPoint", confettiSpawn));
        Set(buddy.GetComponent<TickleBubbleBuddy>(), ("facialAnimationController", faces), ("questManager", quests), ("aud", tickle));
        Set(buddy.GetComponent<DraggableRagDoll>(), ("questManager", quests), ("aud", throwSound));
        Set(buddy.GetComponent<RagdollStandBehaviour>(), ("muscles", limbs.Select(limb => new RagdollStandBehaviour._Muscle { bone = limb, force = 5 }).ToArray()));
        // limbSprites and limbSpriteRender are built from the same limbs array, so index i names
        // one limb in both; the explosion template is paired with the body as its spawn point.
        Set(buddy.GetComponent<HugBubbleBuddy>(), ("body", body), ("bodySprite", body.transform),
            ("limbSprites", limbs.Select(limb => limb.transform).ToArray()), ("limbSpriteRender", limbs.Select(limb => limb.GetComponent<SpriteRenderer>()).ToArray()),
            ("bubbleSprite", body.GetComponent<SpriteRenderer>()), ("facialAnimationController", faces), ("questManager", quests),
            ("explode", explosion), ("explodeSpawnPoint", body.transform), ("ragDollExploder", buddy.GetComponent<RagdollExplosion>()),
            ("faceSprite", face), ("bloodVideo", bloodVideo), ("redTint", redTint), ("eventSystem", eventSystem), ("credits", credits),
            ("aud", pop), ("musicSource", music), ("sonicEXEMusic", secondMusic));
    }

    /// <summary>
    /// Components come from the constructor; the parent is set before localPosition, so x and y are
    /// relative to the parent and the world position follows it.
    /// </summary>
    static GameObject New(string name, Transform parent = null, float x = 0, float y = 0, params Type[] types)
    {
        var go = new GameObject(name, types);
        go.transform.parent = parent;
        go.transform.localPosition = new Vector3(x, y);
        return go;
    }

    static Sprite Art(string name) => new Sprite { name = name };

    /// <summary>
    /// Every part gets a rigidbody, a box collider of the given size and a named sprite, plus the
    /// extra types; the damping of 10 slows every part.
    /// </summary>
    static Rigidbody2D Part(string name, GameObject ragdoll, float x, float y, float width, float height, string art, params Type[] types)
    {
        GameObject part = New(name, ragdoll.transform, x, y, new[] { typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(SpriteRenderer) }.Concat(types).ToArray());
        part.GetComponent<BoxCollider2D>().size = new Vector2(width, height);
        part.GetComponent<SpriteRenderer>().sprite = Art(art);
        part.GetComponent<Rigidbody2D>().linearDamping = 10;
        return part.GetComponent<Rigidbody2D>();
    }

    static TMP_Text Text(string name, GameObject parent, string text)
    {
        var label = New(name, parent.transform, 0, 0, typeof(TextMeshProUGUI)).GetComponent<TMP_Text>();
        label.text = text;
        return label;
    }

    /// <summary>
    /// When the parent already bears the name, the button goes on it, otherwise on a new child of
    /// that name; a null action adds no listener.
    /// </summary>
    static Button Clickable(string name, GameObject parent, Action onClick)
    {
        GameObject go = parent.name == name ? parent : New(name, parent.transform);
        go.AddComponent<Image>();
        var button = go.AddComponent<Button>();
        if (onClick != null) button.onClick.AddListener(() => onClick());
        return button;
    }

    /// <summary>
    /// The asset name names the item and, with suffixes, its three sprites: Hat gives "Hat icon",
    /// "Hat tab icon" and "Hat tab icon pressed".
    /// </summary>
    static ShopItemSO Item(string asset, string title, string description, int cost)
    {
        var item = ScriptableObject.CreateInstance<ShopItemSO>();
        item.name = asset;
        item.title = title;
        item.description = description;
        item.cost = cost;
        item.icon = Art(asset + " icon");
        item.tabIcon = Art(asset + " tab icon");
        item.tabIconPressed = Art(asset + " tab icon pressed");
        return item;
    }

    /// <summary>Sets serialized fields, public or private, as a scene file does.</summary>
    static void Set(object target, params (string field, object value)[] fields)
    {
        // Fields are applied in order, each looked up exactly on the target's runtime type; a
        // private field declared only on a base class is not found. A missing name throws
        // MissingFieldException, and a value of the wrong type makes SetValue throw
        // ArgumentException.
        foreach (var (field, value) in fields)
        {
            FieldInfo info = target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                ?? throw new MissingFieldException(target.GetType().Name, field);
            info.SetValue(target, value);
        }
    }
}
