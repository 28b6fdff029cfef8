// The start's level: the objects that the game's scene files would hold, with their inspector
// values, built by code for the engine stand-in.
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Level
{
    /// <summary>
    /// Set as the first step of each registered builder, so Common, which runs next, can tell which
    /// story scene it is building. Program's status line prints it after every batch of frames.
    /// </summary>
    public static int scene;

    /// <summary>Registers the scenes that LoadScene may load: 0 the story, 1 the boss, 2 the workshop.</summary>
    public static void Register()
    {
        // Scene 0 and scene 1 each assign scene before Common runs, because Common reads it to aim
        // loadScene and the exit at the other story scene. Scene 2 skips Common and builds its own
        // smaller set of managers, player and camera.
        SceneManager.Register(0, () => { scene = 0; Common(-8f); Story(); });
        SceneManager.Register(1, () => { scene = 1; Common(-4f); Boss(); });
        SceneManager.Register(2, () => { scene = 2; Workshop(); });
    }

    // ---- building blocks ----

    public static GameObject Obj(string name, GameObject parent = null, Vector3 pos = default, string tag = null)
    {
        // With a parent, SetParent keeps local coordinates (worldPositionStays false), so pos is
        // relative to the parent; with no parent, pos is a world position. A tag is applied only
        // when one is given.
        var g = new GameObject(name);
        if (parent != null) g.transform.SetParent(parent.transform, false);
        g.transform.localPosition = pos;
        if (tag != null) g.tag = tag;
        return g;
    }

    static GameObject Ui(string name, GameObject parent)
    {
        // Created with a RectTransform so that Image, Text and CanvasGroup sit on a UI transform.
        // No position is set; the parent is the only layout given.
        var g = new GameObject(name, typeof(RectTransform));
        if (parent != null) g.transform.SetParent(parent.transform, false);
        return g;
    }

    static BoxCollider Box(GameObject g, Vector3 size, bool trigger = false)
    {
        // Size is in the object's local space. With trigger true the box reports overlaps instead
        // of blocking.
        var b = g.AddComponent<BoxCollider>();
        b.size = size;
        b.isTrigger = trigger;
        return b;
    }

    static Rigidbody Body(GameObject g, bool kinematic = false, bool gravity = true, float drag = 0f)
    {
        var r = g.AddComponent<Rigidbody>();
        r.isKinematic = kinematic;
        r.useGravity = gravity;
        r.drag = drag;
        return r;
    }

    /// <summary>
    /// Gives the renderer a fresh array of `materials` new materials. Each one is white with the
    /// given alpha, written to both _TintColor and _Color so shaders that use either property get
    /// it. The cloth uses alpha 0, the goUpMagic glow 0.2, and the rest 1.
    /// </summary>
    static T Rend<T>(GameObject g, int materials = 1, float alpha = 1f) where T : Renderer
    {
        var r = g.AddComponent<T>();
        r.materials = new Material[materials];
        for (int i = 0; i < materials; i++)
        {
            r.materials[i] = new Material();
            r.materials[i].SetColor("_TintColor", new Color(1, 1, 1, alpha));
            r.materials[i].SetColor("_Color", new Color(1, 1, 1, alpha));
        }
        return r;
    }

    static Text Label(string name, GameObject parent) => Ui(name, parent).AddComponent<Text>();

    static AudioSource Sound(string name) => Obj(name).AddComponent<AudioSource>();

    /// <summary>A fading particle prefab that delPar returns to its pool.</summary>
    static GameObject Particle(string name, string key = "")
    {
        // Every call builds a separate prefab, even when the name repeats. The eye-hurt particle,
        // for example, is made once for teng and again for each eye bullet. Only the gun's
        // particle is given a key here.
        var p = Engine.Prefab(name);
        Rend<MeshRenderer>(p);
        var d = p.AddComponent<delPar>();
        d.key = key;
        d.delayT = 0.2f;
        d.dT = 0.2f;
        return p;
    }

    static Animator Clip(GameObject g, string state)
    {
        // Starts the named state on layer 0 from normalized time 0, so the clip runs from its
        // start as soon as the object exists.
        var a = g.AddComponent<Animator>();
        a.Play(state, 0, 0f);
        return a;
    }

    // ---- what both story scenes hold ----

    public static GameObject player, teng, camera;

    /// <summary>
    /// Order matters. The managers and the UI tree come first, because Boss later finds "_UI_/_ui"
    /// by path. The player is built before teng, because teng's follower targets player.transform.
    /// The speech boxes and the camera are placed from the player's and teng's positions after both
    /// exist.
    /// </summary>
    static void Common(float entryZ)
    {
        var managers = Obj("GameManager");
        managers.AddComponent<gameManager>();
        managers.AddComponent<objectPools>();
        managers.AddComponent<loadChatXml>();
        managers.AddComponent<useTool>();
        managers.AddComponent<UI_tool>();
        managers.AddComponent<UImove>();
        managers.AddComponent<timeText>();
        var explosion = managers.AddComponent<explosionText>();
        // The explosion force of 120000 is the same as a power cube's maxUpPower.
        explosion.r = 3; explosion.force = 120000; explosion.ups = 1;
        var cut = Obj("sceneCut").AddComponent<sceneCut>();
        cut.printTime = 0.1f;
        cut.canSeeAtFirst = false;
        var global = Obj("GlobalControl").AddComponent<GlobalControl>();
        Obj("GlobalControler").AddComponent<GlobalControler>();
        // Both markers are at y 0.6, the same height as SandT, so a body placed at either one
        // stands where the player starts.
        Obj("pos0", null, new Vector3(0, 0.6f, 0));
        Obj("pos1", null, new Vector3(0, 0.6f, 30));

        // Each name gets its own root object holding an AudioSource with no clip set here.
        foreach (string se in new[] { "bodyHurtSE", "enermyDieSE", "playerHurtSE", "shieldSE(des)", "shieldSE(shi)", "shieldSE(pro)" })
            Sound(se);

        // the interface
        var ui = Ui("_UI_", null);
        // These names are fixed by their lookups. Boss finds "_UI_/_ui" by path, and Program's
        // status line reads the labels "Be hited", "chooseD1" to "chooseD3", "tipsText",
        // "systemText", "tengText" and "shiText" by name. Renaming any of them breaks those
        // readers.
        var main = Ui("_ui", ui);
        var tool = Ui("_tool", main);
        // The tool panel, with its cloth and shield images, is drawn at half opacity.
        tool.AddComponent<CanvasGroup>().alpha = 0.5f;
        Ui("Image_cloth", tool).AddComponent<Image>();
        Ui("Image_shield", tool).AddComponent<Image>();
        Ui("shieldLife(bright)", main).AddComponent<Image>();
        Label("Be hited", main).gameObject.AddComponent<showUI>();
        Ui("_fg_", main).AddComponent<CanvasGroup>();
        Label("chooseD1", main); Label("chooseD2", main); Label("chooseD3", main);
        var tips = Ui("tipsSpeakUI", main);
        Label("tipsText", tips);
        var systemSpeak = Ui("systemSpeakUI", main);
        systemSpeak.AddComponent<Canvas>();
        Label("systemText", systemSpeak);
        var systemBox = Obj("systemBox");
        systemBox.AddComponent<systemBehavior>().lastTime = 2f;

        // the ground, a wall at each end
        var ground = Obj("ground", null, new Vector3(0, -0.5f, 10), "floodAndWall");
        // The box is 4 wide, 1 high and 80 long, centred at y -0.5 and z 10. Its top is therefore
        // at y 0, and it runs from z -30 to z 50. The walls at z -14 and z 48, each 1 deep, close
        // the walkable strip to between z -13.5 and z 47.5.
        Box(ground, new Vector3(4, 1, 80));
        Box(Obj("wallLeft", null, new Vector3(0, 2, -14), "floodAndWall"), new Vector3(4, 6, 1));
        Box(Obj("wallRight", null, new Vector3(0, 2, 48), "floodAndWall"), new Vector3(4, 6, 1));

        // The player's box is 1.2 high and centred on its origin. At y 0.6 its bottom rests
        // exactly on the ground's top at y 0.
        var sandT = Obj("SandT", null, new Vector3(0, 0.6f, 0));
        player = Player(sandT);
        teng = Teng(sandT);

        // speech boxes beside teng and shi
        var tengBox = Obj("tengBox", null, teng.transform.position + new Vector3(0, 1, -1));
        // tengBox is placed once from teng's world position at build time and is not parented to
        // teng. Teng sits at (0, 1.4, -1.2), so the box starts at (0, 2.4, -2.2).
        var tengSpeak = Obj("tengSpeakUI", tengBox);
        tengSpeak.AddComponent<Canvas>();
        Label("tengText", tengSpeak);
        // The player is at (0, 0.6, 0), so shiBox starts at (0, 2.1, 1). Like tengBox, it is not a
        // child of the object it labels.
        var shiBox = Obj("shiBox", null, player.transform.position + new Vector3(0, 1.5f, 1));
        var shiSpeak = Obj("shiSpeakUI", shiBox);
        shiSpeak.AddComponent<Canvas>();
        Label("shiText", shiSpeak);

        var dialog = Obj("eventsDialog").AddComponent<eventsDialog>();
        dialog._wordShowTime = 2f;
        dialog.layOffTime = 0.5f;

        // the camera looks along -x, so +z is to the right of the screen
        camera = Obj("Main Camera", null, new Vector3(10, 2, 0), "MainCamera");
        // At x 10, yawed 270, the camera looks back across the strip at x 0.
        camera.transform.rotation = Quaternion.Euler(0, 270, 0);
        camera.AddComponent<Camera>();
        var follow = camera.AddComponent<camfollow>();
        follow.target = player.transform;
        follow.followP = true;
        // The start position already equals the follow offset. The player is at x 0 and y 0.6, so
        // adding addx 10 and addy 1.4 gives the camera's own (10, 2).
        follow.addx = 10; follow.addy = 1.4f; follow.addz = 0; follow.addXX = 12;
        var shakeQua = Obj("shakeQua");
        // shakeQua is a separate root object. It holds a rotation slightly tilted from the
        // camera's (3 and 2 degrees off the 0 and 0 of its x and z), and it is handed to
        // ShakeCamera as a transform.
        shakeQua.transform.rotation = Quaternion.Euler(3, 270, 2);
        var shake = camera.AddComponent<ShakeCamera>();
        shake.shakeQua = shakeQua.transform;
        shake.shakeSpeed = 0.5f;

        var leave = Obj("loadScene").AddComponent<loadScene>();
        // Both values depend on scene having been set before Common. In the story, loadScene
        // targets the boss with AfterProcess 5; in the boss scene it targets the story with
        // AfterProcess -1.
        leave.scene_num = scene == 0 ? 1 : 0;
        leave.AfterProcess = scene == 0 ? 5 : -1;

        // the way out, behind the start: from the story to the boss at pos0, from the boss back at pos1
        var exit = Obj("exit", null, new Vector3(0, 1, -10));
        // Box returns the collider, and its gameObject is the exit itself. Layer 2 is Unity's
        // built-in Ignore Raycast layer, so raycasts pass through the trigger.
        Box(exit, new Vector3(2, 2, 1), true).gameObject.layer = 2;
        var way = exit.AddComponent<touchScene>();
        way.sceneNum = scene == 0 ? 1 : 0;
        way.scenePos = scene == 0 ? 0 : 1;
    }

    static GameObject Player(GameObject sandT)
    {
        var p = Obj("shi", sandT, Vector3.zero, "Player");
        Box(p, new Vector3(0.6f, 1.2f, 0.6f));
        Body(p, drag: 2f).mass = 400; // as heavy as a power cube: an explosion pushes both alike
        p.AddComponent<turn2>();
        var controler = p.AddComponent<playerControler>();
        // walkSpeed 6 is also the noise maker's noiseMinSpeed below, while runSpeed is 14.
        controler.walkSpeed = 6; controler.runSpeed = 14;
        controler.jumpPower = 8; controler.dJumpPower = 7;
        controler.toMoveTime = 0.2f; controler.toStopTIme = 0.2f;
        var move = p.AddComponent<Cubemove2>();
        move.dpower = 10; move.limitDownSpeed = 15; move.jumpAllowTime = 0.15f; move.Num_dj = 2;
        var anim = p.AddComponent<animations2>();
        anim.xmovego = 0.2f; anim.xmoverun = 0.2f; anim.shootSpeed = 0.3f;
        anim.magicLastTime = 1f; anim.cd = 0.3f; anim.stopPutofftime = 0.5f;
        anim.touch = move;
        anim.playrigid = p.GetComponent<Rigidbody>();
        var animator = Obj("model", p).AddComponent<Animator>();
        animator.Play("idle", 0, 0f);
        // the controller's cloth layer: put out to the side shi faces, hold while "putOut" stays, put back
        foreach (var (side, n) in new[] { ("right", 0), ("left", 1) })
        {
            // The integer test picks the side: putWhichSide 0 enters the right states and 1 enters
            // the left. Any other value matches neither loop, so it starts neither animation.
            animator.AddTransition(3, null, $"putOut({side})", a => a.GetBool("putOut") && a.GetInteger("putWhichSide") == n);
            animator.AddTransition(3, $"putOut({side})", $"holdCloth({side})", a => a.GetBool("putOut"), true);
            animator.AddTransition(3, $"putOut({side})", $"replace({side})", a => !a.GetBool("putOut"));
            animator.AddTransition(3, $"holdCloth({side})", $"replace({side})", a => !a.GetBool("putOut"));
            animator.AddTransition(3, $"replace({side})", null, a => true, true);
        }

        // double-jump platform, summoned from the feet
        var stand = Obj("stand", p, new Vector3(0, -0.7f, 0));
        // The stand marker sits at local y -0.7. The player's box reaches only 0.6 below its
        // centre, so the marker is 0.1 under the feet. The platform prefab it summons is a trigger
        // 1 by 1 wide and 0.1 thick.
        var platform = Engine.Prefab("jumpstand");
        Box(platform, new Vector3(1, 0.1f, 1)).isTrigger = true;
        Rend<MeshRenderer>(platform);
        var dis = platform.AddComponent<delstand2>();
        dis.putoff = 1.1f;
        // The animator on the platform starts "disStand" as soon as the prefab is built. delstand2
        // receives that same animator.
        dis.anim = Clip(platform, "disStand");
        platform.AddComponent<delstand_opent>();
        stand.AddComponent<djumpstand>().stand = platform;
        move.stand = stand;
        move.jumpPar = Particle("循环粒子jump");

        // the body that enemy bullets hurt
        var body = Obj("body", p, Vector3.zero, "playerBody");
        // This trigger is slightly narrower and shorter than the player's solid box (0.5 by 1.1
        // against 0.6 by 1.2) but deeper along z (0.8 against 0.6).
        Box(body, new Vector3(0.5f, 1.1f, 0.8f), true);
        var hurted = body.AddComponent<hurted_player>();
        hurted.hurtTime = 0.5f; hurted.proBack = 0.3f; hurted.Back = 5;

        // the shield and its shine
        var shieldObj = Obj("shield", p);
        var shield = shieldObj.AddComponent<player_shield>();
        // shieldRecover 0.01 and shieldRebuildTime 3 are separate settings from shieldTime 0.5 and
        // slowTime 0.2.
        shield.shieldTime = 0.5f; shield.slowTime = 0.2f; shield.shieldRecover = 0.01f; shield.shieldRebuildTime = 3f;
        shield.desPar = Particle("parShieldDes");
        // The shine sits 0.55 ahead of the player along local z, so its solid box (0.8 by 1 by
        // 0.2) stands in front of the body. Layer 2 keeps it out of raycasts.
        var shine = Obj("shine", shieldObj, new Vector3(0, 0.1f, 0.55f));
        Box(shine, new Vector3(0.8f, 1f, 0.2f));
        shine.layer = 2;
        Rend<MeshRenderer>(shine);
        shine.AddComponent<Light>().intensity = 4;
        var reflect = shine.AddComponent<shieldReflect>();
        reflect.power = 12;
        reflect.shieldPar = Particle("爆破粒子shield");
        var reflectMagic = Engine.Prefab("reflectMagic");
        // reflectMagic is a prefab. It is stored on shieldReflect and is not placed in the level.
        reflectMagic.AddComponent<delReflectMagic>().dT = 0.5f;
        reflect.reflectMagic = reflectMagic;
        Obj("crack", shine);
        // This can only be assigned once the shine exists. The hurt body holds the shine object,
        // not the player_shield component.
        hurted.pShield = shine;

        // the cloth and the area it hides
        var cloth = Obj("cloth", p);
        // Alpha 0 is written into both colour properties of the cloth's one material.
        Rend<SkinnedMeshRenderer>(cloth, 1, 0f);
        cloth.AddComponent<player_amazingCloth>();
        // The hiding area is a trigger tagged "attention", 1 by 1.4 by 1, nested under the cloth.
        var hideArea = Obj("_hide", cloth, Vector3.zero, "attention");
        Box(hideArea, new Vector3(1f, 1.4f, 1f), true);
        Obj("_ClothPos", p, new Vector3(0, 0.2f, 0.4f));

        // the hand that raises magic, and the gun that shoots it (it faces back, so shots fly ahead)
        var handObj = Obj("hand", p, new Vector3(0, 0.3f, 0.4f));
        // The magic component and its touch trigger refer to each other. The hand holds touchE,
        // and the touch holds hand. animations2 is given both.
        var hand = handObj.AddComponent<magic>();
        var touchObj = Obj("touch", handObj);
        Box(touchObj, new Vector3(0.3f, 0.3f, 0.3f), true);
        touchObj.layer = 2;
        var touch = touchObj.AddComponent<touchMagic>();
        touch.hand = hand;
        touch.par = Particle("touchPar");
        hand.touchE = touch;
        hand.magic_GoUp = MagicEffect();
        anim.hand = hand;
        anim.touchE = touch;

        var gunObj = Obj("gun", p, new Vector3(0, 0.3f, 0.4f));
        // The gun shares the hand's local position but is turned 180 degrees about y, so its
        // forward is the player's back.
        gunObj.transform.localRotation = Quaternion.Euler(0, 180, 0);
        gunObj.AddComponent<AudioSource>();
        var g = gunObj.AddComponent<gun>();
        g.shinePos = handObj.transform;
        g.magic = handObj;
        g.numBullet = 5; g.shootpowwer = 15; g.Back = 2;
        // Each Player call builds its own bullet prefab and particles. Nothing is shared between
        // scenes.
        g.bullet = PlayerBullet();
        var fire = Engine.Prefab("gunFire");
        fire.AddComponent<Light>().intensity = 3;
        fire.AddComponent<delbl>().dlt = 0.2f;
        g.gunfire = fire;
        g.gunPar = Particle("gunPar", "gunPar");

        // the noise that running and hard landings make
        var noise = Obj("noise", p, Vector3.zero, "noise");
        // The noise trigger is 8 long along z and only 1 wide, so it reaches 4 ahead of and 4
        // behind the player along the strip.
        Box(noise, new Vector3(1, 2, 8), true);
        noise.layer = 2;
        var maker = p.AddComponent<noiseMaker>();
        maker.noise = noise;
        maker.noiseMinSpeed = 6;
        maker.noiseDelTime = 1f;
        Obj("position", p);
        return p;
    }

    static GameObject MagicEffect()
    {
        // The two parts fill del.magic in order, part0 then part1. The glow's material starts at
        // alpha 0.2, and brightUp handles it.
        var m = Engine.Prefab("goUpMagic");
        Clip(m, "goUpMagic");
        var del = m.AddComponent<delMagic>();
        del.putoff2 = 0.2f; del.smallPutoff = 0.1f; del.delLight = 0.1f;
        var light = Obj("light", m);
        light.AddComponent<Light>().intensity = 2;
        del.light = light;
        del.magic = new GameObject[2];
        for (int i = 0; i < 2; i++)
        {
            var part = Obj("part" + i, m);
            Rend<MeshRenderer>(part);
            part.AddComponent<delMagic_opent>().del = 0.1f;
            del.magic[i] = part;
        }
        var glow = Obj("glow", m);
        Rend<MeshRenderer>(glow, 1, 0.2f);
        glow.AddComponent<brightUp>().delAndShow = 0.3f;
        return m;
    }

    static GameObject PlayerBullet()
    {
        // Player and eye bullets share layer 9 but have different tags. The solid box and the
        // rigidbody with no gravity and drag 1 make the shot slow down after it is fired.
        var b = Engine.Prefab("bullet_player");
        b.tag = "player_bullet";
        b.layer = 9;
        Box(b, new Vector3(0.3f, 0.3f, 0.3f), true);
        Body(b, gravity: false, drag: 1f);
        b.AddComponent<Light>().intensity = 2;
        Rend<MeshRenderer>(b);
        Rend<MeshRenderer>(Obj("par", b));
        var d = b.AddComponent<delbullet>();
        d.adt = 0.1f;
        d.beginaDelSpeed = 5;
        d.hurtPar = Particle("爆破粒子enemyHurt_blue");
        d.diePar = Particle("爆破粒子enemyDie");
        b.AddComponent<bulletDestroy>().parKey = "par_bulletDes";
        // Reads back the bulletDestroy added on the line above, so par and parKey end up on the
        // same component.
        b.GetComponent<bulletDestroy>().par = Particle("爆破粒子bulletDes");
        return b;
    }

    static GameObject Teng(GameObject sandT)
    {
        // With SandT at (0, 0.6, 0), teng starts at world (0, 1.4, -1.2), behind and above the
        // player.
        var t = Obj("teng", sandT, new Vector3(0, 0.8f, -1.2f), "teng");
        var f = t.AddComponent<follower>();
        // Reads player.transform, so Player must already have run. In Common it has.
        f.target = player.transform;
        f.addy = 0.8f; f.addz = 0.4f; f.comparaZ = -1.6f; f.randomY = 0.1f;
        f.slowY = 0.05f; f.slowZ1 = 0.1f; f.slowZ2 = 0.02f; f.touch = 3f;
        Obj("model", t);
        t.AddComponent<tengBehavior>().textPar = Particle("爆破粒子enemyHurt_red");
        return t;
    }

    // ---- scene 0: the story, an eye enemy and the way out ----

    static void Story()
    {
        // the opening event starts half a second in
        var opening = Obj("opening");
        // The story is a chain of process numbers. The opening sets 1, talking to teng sets 2, the
        // entrance event sets 3, the crossing's special step runs at 3.9 and ends at 5, and setOff
        // sets 5. The old sign hides after 2, and the bridge shows after 3.
        var start = opening.AddComponent<setoutEvent>();
        start.initialProcess = 1;
        var delay = opening.AddComponent<showUp>();
        delay.mode = showUp.showMode.delay;
        delay.delayT = 0.5f;
        delay.oneTime = true;

        var flag = Obj("talkFlag").AddComponent<GM_Flag>();
        flag.on = true;
        flag.a = GM_Flag.action.talk;
        var tip = Obj("moveTip").AddComponent<setTips>();
        tip.tip = "按下 [A] [D] 移动";
        tip.delayClear = true;
        tip.lastTime = 5f;

        // talk to teng for the choice
        var talk = Obj("talkTrigger", null, new Vector3(0, 1, 4));
        // Along z the story runs talk at 4, sign 6, entrance 8, bridge 10, crossing 11, cubes at
        // 13 and 14.5, eye enemy 20, platform 30, stopCam 44 and setOff 46. All of these lie
        // between the walls at -14 and 48.
        Box(talk, new Vector3(2, 2, 2), true).gameObject.layer = 2;
        var trigger = talk.AddComponent<talkTrigger>();
        trigger.initialProcess = 2;
        trigger.tipPos = teng.transform;
        // The tip label is a root UI object with no parent. Program's status line reads its text
        // as "talkTip".
        trigger.tipUI = Label("talkTip", null).gameObject;

        var sign = Obj("oldSign", null, new Vector3(0, 1, 6), "_P Box_");
        Rend<MeshRenderer>(sign);
        var signHide = sign.AddComponent<hide>();
        // Unlike the opening's showUp, which is timed, this hide waits for process 2, the talk
        // with teng.
        signHide.mode = hide.hideMode.afterProcess;
        signHide.judgeP = 2;

        var entrance = Obj("entrance", null, new Vector3(0, 1, 8));
        Box(entrance, new Vector3(2, 2, 1), true).gameObject.layer = 2;
        entrance.AddComponent<touchEvent>().initialProcess = 3;

        var bridge = Obj("bridge", null, new Vector3(0, 0.5f, 10), "_P Ground_");
        Rend<MeshRenderer>(bridge);
        // cubeFade with showingT 0.2 is paired with a showUp that waits for process 3, the
        // entrance's event.
        bridge.AddComponent<cubeFade>().showingT = 0.2f;
        var bridgeShow = bridge.AddComponent<showUp>();
        bridgeShow.mode = showUp.showMode.afterProcess;
        bridgeShow.judgeP = 3;

        var crossing = Obj("crossing", null, new Vector3(0, 1, 11));
        Box(crossing, new Vector3(2, 2, 1), true).gameObject.layer = 2;
        var special = crossing.AddComponent<specialInicialize>();
        // happenProcess is fractional: 3.9 lies between the entrance's 3 and the end value 5 that
        // this step sets.
        special.happenProcess = 3.9f;
        special.endProcess = 5;

        // power cubes and a tilting platform
        for (int i = 0; i < 2; i++) PowerCube(new Vector3(0, 0.5f, 13 + i * 1.5f));
        // The platform is named "airGround" by Platform, and Program finds it by that name to
        // print its tilt.
        Platform(new Vector3(0, 1.5f, 30));

        Captions();

        // setting out (event 5) at the end: once its dialog has ended, loadScene (AfterProcess 5) goes to the boss
        var setOff = Obj("setOff", null, new Vector3(0, 1, 46));
        Box(setOff, new Vector3(2, 2, 1), true).gameObject.layer = 2;
        setOff.AddComponent<touchEvent>().initialProcess = 5;

        var marker = Obj("stopCam", null, new Vector3(0, 1, 44));
        Rend<MeshRenderer>(marker);
        var stop = marker.AddComponent<stopCam>();
        // allow 4 and mode right are the only settings given to the marker's stopCam.
        stop.allow = 4;
        stop._mode = stopCam.mode.right;

        // after the choice the camera visits teng; after the entrance's event it is back on shi
        foreach (var (name, t, p) in new[] { ("lookAtTeng", global::setCam.target.teng, 2), ("lookAtShi", global::setCam.target.shi, 3) })
        {
            var setCam = Obj(name, null, Vector3.zero, "_P Box_");
            // The first setCam is the loop's local object; the type argument is the setCam
            // component, whose t picks the target.
            setCam.AddComponent<setCam>().t = t;
            setCam.AddComponent<showUp>().judgeP = p;
        }

        // Placed at z 20, between the power cubes and the tilting platform, 1.5 up.
        EyeEnemy(new Vector3(0, 1.5f, 20));
    }

    static void Captions()
    {
        var canvas = Obj("Canvas");
        Label("Text", canvas);
        Ui("Image", canvas).AddComponent<Image>();
        // chat's imgApl is a new material coloured black at alpha 0.8. It is created here rather
        // than taken from a renderer.
        var c = canvas.AddComponent<chat>();
        c.imgApl = new Material();
        c.imgApl.color = new Color(0, 0, 0, 0.8f);
        c.printTime = 0.2f;
        c.delTime = 0.2f;
    }

    public static GameObject PowerCube(Vector3 pos)
    {
        var cube = Obj("powerCube", null, pos, "cube");
        Box(cube, new Vector3(1, 1, 1));
        // The rigidbody mass of 400 and enermy.mass of 3 are separate values. A maxUpPower of
        // 120000 is the same as the explosion's force.
        Body(cube, drag: 1f).mass = 400; // one lift of 40000 to 120000 raises it two to six metres
        Rend<MeshRenderer>(cube);
        cube.AddComponent<AudioSource>();
        var up = cube.AddComponent<goUp>();
        up.putOff = 0.3f;
        up.touch = 0.6f;
        // Program's status line reads both enermy.mass and goUp.upPower from every object tagged
        // "cube", so both components must stay on the cube.
        var e = cube.AddComponent<enermy>();
        e.mass = 3;
        e.maxUpPower = 120000;
        e.cBright = 0.3f;
        return cube;
    }

    public static GameObject Platform(Vector3 pos)
    {
        var p = Obj("airGround", null, pos, "floodAndWall");
        Box(p, new Vector3(2, 0.3f, 3));
        // No gravity, but not kinematic, so the body can still be moved by forces. airGround's
        // ranges are 5 for turning and 0.2 for height.
        Body(p, gravity: false);
        var a = p.AddComponent<airGround>();
        a.turnRange = 5; a.yRange = 0.2f; a.backTime = 0.1f; a.slowTime = 0.3f;
        return p;
    }

    /// <summary>An eye bullet prefab; the follower's kind homes in on the player.</summary>
    static GameObject EyeBullet(bool follower)
    {
        // The follower variant is stored in a delBullet_eye variable, so delBullet_Follower must
        // derive from it. The follower kind lasts 6 with hardness 2; the plain kind lasts 3. Both
        // kinds share the rest of the setup.
        var b = Engine.Prefab(follower ? "bullet(follower)" : "bullet_eye");
        b.tag = "eye_bullet";
        b.layer = 9;
        Box(b, new Vector3(0.3f, 0.3f, 0.3f), true);
        Body(b, gravity: false);
        b.AddComponent<Light>().intensity = 2;
        Rend<MeshRenderer>(b);
        Rend<MeshRenderer>(Obj("par", b));
        var reflector = Obj("reflector", b);
        // The reflector is a solid box on layer 9, unlike the bullet's own trigger, and it carries
        // begin_reflectBullet_eye.
        Box(reflector, new Vector3(0.3f, 0.3f, 0.3f));
        reflector.layer = 9;
        reflector.AddComponent<begin_reflectBullet_eye>();
        delBullet_eye d;
        if (follower)
        {
            d = b.AddComponent<delBullet_Follower>();
            var f = b.AddComponent<followBullet>();
            f.upPower = 12; f.catchTime = 0.6f; f.rotateSpeed = 0.1f;
            Obj("eye", b);
            b.AddComponent<reflectBullet_Follower>().shieldDamage = 0.3f;
            d.hardness = 2;
            d.delayDel = 6f;
        }
        else
        {
            d = b.AddComponent<delBullet_eye>();
            b.AddComponent<reflectBullet_eye>().shieldDamage = 0.3f;
            d.delayDel = 3f;
        }
        d.adt = 0.1f;
        d.hurtPar = Particle("爆破粒子enemyHurt_red");
        d.diePar = Particle("爆破粒子enemyDie_red");
        var h = b.AddComponent<hurt>();
        h.hurtPar = Particle("爆破粒子playerHurt");
        h.bulletFace = b.transform;
        h.back = 10;
        var clash = b.AddComponent<bulletDestroy>();
        clash.par = Particle("爆破粒子bulletDesRed");
        clash.parKey = "par_redBulletDes";
        b.AddComponent<conveyPoint>();
        return b;
    }

    /// <summary>The parts that _EnemyMode and its kin look up, under one root facing -z.</summary>
    static GameObject EnemyFrame(string name, Vector3 pos, out GameObject eye, out Animator model)
    {
        var root = Obj(name, null, pos, "enemy");
        // The root, the eye, Sphere001 and stableEye all use the same yaw of 90. lookAtEye keeps
        // no rotation.
        root.transform.rotation = Quaternion.Euler(0, 90, 0);
        Body(root, kinematic: true, gravity: false);
        var look = Quaternion.Euler(0, 90, 0);
        var modelObj = Obj("model", root);
        model = modelObj.AddComponent<Animator>();
        // Both animator layers, 0 and 1, start in idle from time 0.
        model.Play("idle", 0, 0f);
        model.Play("idle", 1, 0f);
        var bone = Obj("Bone001", modelObj);
        Obj("Sphere001", bone, new Vector3(0, 0.3f, 0)).transform.localRotation = look;
        // The path model/Bone001/ChamferCyl001, like the "_ear_" name below, is looked up with
        // transform.Find by EyeEnemy and Boss. Renaming either breaks those lookups.
        var bodyObj = Obj("ChamferCyl001", bone, new Vector3(0, -0.4f, 0), "enemy");
        Box(bodyObj, new Vector3(0.8f, 0.6f, 0.8f));
        eye = Obj("eye", root, new Vector3(0, 0.3f, 0), "enemy");
        eye.transform.localRotation = look;
        Box(eye, new Vector3(0.5f, 0.5f, 0.5f), true);
        Rend<MeshRenderer>(eye, 3);
        eye.AddComponent<Light>().intensity = 3;
        eye.AddComponent<AudioSource>();
        Obj("lookAtEye", root, new Vector3(0, 0.3f, 0));
        Obj("stableEye", root, new Vector3(0, 0.3f, 0)).transform.localRotation = look;
        var ear = Obj("_ear_", root);
        Box(ear, new Vector3(1, 2, 0.2f), true).gameObject.layer = 2;
        return root;
    }

    static void Mode(_EnemyMode m)
    {
        // These are the shared tuning values for any _EnemyMode. Both enemy_EyeMove and
        // enemy_FollowerMode are passed in here. Boss adds aimSpeed afterwards.
        m.walkSpeed = 1; m.range = 3; m.originTurnSpeed = 0.1f; m.walkStart = 0.5f;
        m.beQuietPutoff = 2; m.ClamDownTime = 3; m.longRange = 12; m.shockTurnTime = 1; m.eyeTurnSpeed = 0.2f;
    }

    public static GameObject EyeEnemy(Vector3 pos)
    {
        var root = EnemyFrame("enemy_eye", pos, out GameObject eye, out Animator model);
        Mode(root.AddComponent<enemy_EyeMove>());
        var anim = root.AddComponent<enemy_EyeAnim>();
        anim.blinkRepeatRate = 2; anim.hurtCancelPutoff = 0.5f;
        var sight = eye.AddComponent<enemy_EyeSight>();
        sight.eyeRange = 8;
        var life = eye.AddComponent<enemy_hurt>();
        life.life = 3;
        life.enemy = root;
        var shoot = eye.AddComponent<enemy_EyeShoot>();
        shoot.bullet = EyeBullet(false);
        shoot.shootpower = 300;
        shoot.shootRate = 1.5f;
        // Mode took the new enemy_EyeMove without keeping a reference, so it is fetched back from
        // the root here.
        eye.AddComponent<lightColor>().mode = root.GetComponent<enemy_EyeMove>();
        root.transform.Find("_ear_").gameObject.AddComponent<enemy_EyeHearing>().forgetTime = 2;
        var bodyObj = root.transform.Find("model/Bone001/ChamferCyl001").gameObject;
        // The body part and the eye's enemy_hurt share one life of 3.
        bodyObj.AddComponent<enemyEye_bodyReflsh>().hurt = life;
        return root;
    }

    // ---- scene 1: the follower boss ----

    public static GameObject boss;

    static void Boss()
    {
        // The boss stands at z 12, 2 up. It has life 20 against the eye enemy's 3, and a sight
        // range of 14 against 8.
        boss = EnemyFrame("enemy_follower", new Vector3(0, 2, 12), out GameObject eye, out Animator model);
        var mode = boss.AddComponent<enemy_FollowerMode>();
        Mode(mode);
        mode.aimSpeed = 0.01f;
        var anim = boss.AddComponent<enemy_FollowerAnim>();
        anim.blinkRepeatRate = 2; anim.hurtCancelPutoff = 0.5f;
        var shoot = eye.AddComponent<enemy_FollowerShoot>();
        shoot.bullet = EyeBullet(true);
        shoot.bullet_num = 2;
        shoot.shootpower = 5;
        shoot.bodyMesh = eye.GetComponent<MeshRenderer>();
        var sight = eye.AddComponent<enemy_FollowerSight>();
        sight.eyeRange = 14;
        var life = eye.AddComponent<enemy_FollowerHurt>();
        life.life = 20;
        life.enemy = boss;
        eye.AddComponent<lightColor_Follower>();
        boss.transform.Find("_ear_").gameObject.AddComponent<_EnemyHearing>().forgetTime = 2;
        boss.transform.Find("model/Bone001/ChamferCyl001").gameObject.AddComponent<_EnemyBodyHurt>().hurt = life;

        var weakness = Obj("weakness", boss, new Vector3(0, 0.3f, 0), "enemy");
        Box(weakness, new Vector3(1.2f, 0.4f, 1.2f), true);
        var back = weakness.AddComponent<followerBackHurt>();
        back._gun = shoot;
        back.hurt = life;
        // The weakness is built, linked to the shooter and the shared life, and then disabled. It
        // exists in the scene but starts inactive.
        shoot.weakness = weakness;
        weakness.SetActive(false);

        var enemyCanvas = Ui("enemyCanvas", null);
        var aim = Ui("aim", boss).AddComponent<enemy_followerAim>();
        aim.gameObject.AddComponent<Image>();
        aim.enemyCanvasTran = (RectTransform)enemyCanvas.transform;

        // Finding "_UI_/_ui" works only because Common ran first, and Register's builder for scene
        // 1 calls Common before Boss.
        var hp = Ui("_BossHp", GameObject.Find("_UI_/_ui"));
        var bar = Ui("bar", hp).AddComponent<BloodCount>();
        bar.gameObject.AddComponent<Image>();
        bar.hurt = life;
        var showHp = Obj("bossGate", null, new Vector3(0, 1, 4));
        // The trigger at z 4, the same spot as the story's talk trigger, carries showBloodCount.
        Box(showHp, new Vector3(2, 2, 1), true).gameObject.layer = 2;
        showHp.AddComponent<showBloodCount>();

        var win = Ui("winBox", GameObject.Find("_UI_/_ui"));
        Label("winText", win).text = "胜利";
        var check = Obj("bossCheck").AddComponent<BossDeadCheak>();
        check.winBox = win;
        check.BOSS = boss;

        // an echo of the opening that a later visit removes
        var echo = Obj("introEcho");
        echo.AddComponent<showUp>().mode = showUp.showMode.off;
        // The echo is built switched off by its showUp. delAfterCut is set to destroy at judgeP 1.
        var cut = echo.AddComponent<delAfterCut>();
        cut.destroy = true;
        cut.judgeP = 1;

        // the story resumes after the last event that happened; past the last one it is at 6, so that
        // back in scene 0 loadScene (AfterProcess 5) does not send the player here again
        var resume = Obj("resume").AddComponent<setoutEvent>();
        resume.mode = setoutEvent.setoutMode.special;
        // With min 1, max 5 and endProcess 6, progress resumes within events 1 to 5. Because 6 is
        // not 5, loadScene's AfterProcess 5 in scene 0 does not fire again.
        resume.min = 1; resume.max = 5;
        resume.endChange = true; resume.endProcess = 6;
    }

    // ---- scene 2: the workshop (prototype controller, endless ground, bloom demo) ----

    static void Workshop()
    {
        var ui = Ui("_UI_", null);
        Ui("_ui", ui);
        // The workshop keeps only the "_UI_/_ui" pair and two managers. None of Common's story UI,
        // walls or exit exists here.
        Obj("GameManager").AddComponent<gameManager>();
        Obj("pools").AddComponent<objectPools>();

        // The workshop reuses Level.player for a plain 1 by 1 by 1 cube with default rigidbody
        // settings and the older Cubemove and animations pair.
        player = Obj("cube", null, new Vector3(0, 0.6f, 0), "Player");
        Box(player, new Vector3(1, 1, 1));
        Body(player);
        var move = player.AddComponent<Cubemove>();
        move.speed = 5f; move.Jumppower = 2000; move.dpower = 20;
        var anim = player.AddComponent<animations>();
        anim.touch = move;
        player.AddComponent<Animator>();
        player.AddComponent<turnbody>();
        var gunObj = Obj("muzzle", player, new Vector3(0, 0, 0.8f));
        var shooter = gunObj.AddComponent<shootBullet>();
        shooter.power = 600;
        // The shot prefab has a rigidbody with no gravity, and fireout with outtime 1. The debris
        // below uses outtime 2.
        var shot = Engine.Prefab("shot");
        Body(shot, gravity: false);
        shot.AddComponent<fireout>().outtime = 1f;
        shooter.bullet = shot;
        var shadow = Obj("shadow", null, new Vector3(0, 0.05f, 0));
        shadow.AddComponent<destinationPos>();

        // One prefab tile and one placed tile, each 20 long with middleRange 3. Both point their
        // ground field at the prefab tile, including the prefab itself.
        var tile = Engine.Prefab("infiniteGround");
        tile.tag = "floodAndWall";
        Box(tile, new Vector3(4, 1, 20));
        tile.AddComponent<infiniteGround>().middleRange = 3;
        var first = Obj("infiniteGround", null, new Vector3(0, -0.5f, 0), "floodAndWall");
        Box(first, new Vector3(4, 1, 20));
        var ground = first.AddComponent<infiniteGround>();
        ground.middleRange = 3;
        ground.ground = tile;
        tile.GetComponent<infiniteGround>().ground = tile;

        // The workshop camera copies the story camera's position and yaw but has no follow or
        // shake.
        camera = Obj("Main Camera", null, new Vector3(10, 2, 0), "MainCamera");
        camera.transform.rotation = Quaternion.Euler(0, 270, 0);
        camera.AddComponent<Camera>();

        var bloomCam = Obj("bloomCamera");
        bloomCam.AddComponent<Camera>();
        bloomCam.AddComponent<SENBDLCameraAnimation>();
        var mainCube = Obj("mainCube", null, Vector3.zero);
        // Only the main cube's glow colour is set, to orange (1, 0.5, 0).
        mainCube.AddComponent<SENBDLMainCube>().glowColor = new Color(1, 0.5f, 0, 1);
        var orbiting = Obj("orbitingCube", null, new Vector3(3, 0, 0));
        Rend<MeshRenderer>(orbiting);
        orbiting.AddComponent<Light>();
        orbiting.AddComponent<SENBDLGlowingOrbitingCube>();
        Obj("debris", null, new Vector3(0, 0.5f, 5)).AddComponent<fireout>().outtime = 2f;
        Obj("spark", null, new Vector3(0, 0.5f, 6)).AddComponent<destoryObject>();
    }
}
