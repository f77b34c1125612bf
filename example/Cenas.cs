// The three scenes as the Unity scenes would hold them: objects, components and inspector values, with
// blank placeholder art (plain textures, silent half-second clips) and the catalogue.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.Rendering.PostProcessing;
using UnityEngine.UI;
using static BancoDados;

/// <summary>
/// Builds the three scenes in code by creating objects, adding components and setting their
/// inspector values: Inicio (scene 0), Acampamento (scene 1) and Loading (scene 2). Each scene
/// starts from Comum, which makes the camera and a Scripts object carrying BancoDados, Linguagem,
/// AudioController and Hud, and then adds its own scripts to that same object. Comum fills the
/// catalogue through Catalogo, which first calls Prefabs. The prefabs sit in static fields and are
/// built only on the first call, so later scene loads reuse them. Parts are tied together by shared
/// numbers and names, such as monster id 2, layer 8 and the child named Cabeca.
/// </summary>
public static class Cenas
{
    /// <summary>
    /// Layer 8 marks objects that can be clicked (the blacksmith and the lever), and
    /// Hud_Character's mask is 1 &lt;&lt; 8 = 256. Layer 9 is given only to the camp's edge
    /// collider.
    /// </summary>
    public const int CamadaClicavel = 8, CamadaBorda = 9;

    // ---- placeholder art ----
    static Texture2D Tex(string nome, int w = 16, int h = 16) => new Texture2D(w, h) { name = nome };
    /// <summary>
    /// Gives n textures named nome plus their index; for example, Texs("gatilho", 2) gives gatilho0
    /// and gatilho1.
    /// </summary>
    static Texture[] Texs(string nome, int n)
    {
        Texture[] t = new Texture[n];
        for (int i = 0; i < n; i++) t[i] = Tex(nome + i);
        return t;
    }
    /// <summary>
    /// The sprite covers the whole 16×16 texture, and its pivot is Vector2.zero.
    /// </summary>
    static Sprite Icone(string nome) => Sprite.Create(Tex(nome), new Rect(0, 0, 16, 16), Vector2.zero);
    /// <summary>
    /// 22050 samples at 44100 Hz, with one channel and no streaming, make a clip 0.5 s long.
    /// </summary>
    static AudioClip Som(string nome) => AudioClip.Create(nome, 22050, 1, 44100, false);
    /// <summary>
    /// Same naming as Texs: Sons("passo", 3) gives passo0, passo1 and passo2.
    /// </summary>
    static AudioClip[] Sons(string nome, int n)
    {
        AudioClip[] s = new AudioClip[n];
        for (int i = 0; i < n; i++) s[i] = Som(nome + i);
        return s;
    }
    /// <summary>Sets an inspector field that the script keeps private ([SerializeField]).</summary>
    static void Campo(object alvo, string campo, object valor) =>
        alvo.GetType().GetField(campo, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(alvo, valor);

    /// <summary>
    /// SetParent with false keeps local values, so pos is set afterwards as a position relative to
    /// the parent, or in world space when there is no parent; by default the object sits at the
    /// origin.
    /// </summary>
    static GameObject Novo(string nome, Transform pai = null, Vector3 pos = default)
    {
        GameObject g = new GameObject(nome);
        if (pai != null) g.transform.SetParent(pai, false);
        g.transform.localPosition = pos;
        return g;
    }
    /// <summary>
    /// Each call makes a new Material named after the object, so no two renderers built here share
    /// one sharedMaterial.
    /// </summary>
    static Renderer Malha(GameObject g) { Renderer r = g.AddComponent<Renderer>(); r.sharedMaterial = new Material { name = g.name }; return r; }

    // ---- prefabs (assets, made once) ----
    static GameObject somPrefab, zumbiPrefab, flechaPrefab, popUpPrefab, espadaModelo, arcoModelo, machadoModelo, runicaModelo;
    /// <summary>
    /// Builds every prefab the catalogue and the scenes refer to, and keeps them in static fields
    /// across scene loads.
    /// </summary>
    static void Prefabs()
    {
        // somPrefab is the first prefab assigned, so a non-null value means an earlier call
        // already built the set and this call returns at once.
        if (somPrefab != null) return;
        somPrefab = Novo("Som");
        somPrefab.AddComponent<AudioSource>();
        Engine.MarkAsset(somPrefab);

        zumbiPrefab = Novo("Zumbi");
        GameObject modelo = Novo("Modelo", zumbiPrefab.transform);
        modelo.AddComponent<Animator>();
        // Id 2 is the index of "Zumbi" in bd.Monstros, whose entry points back to this prefab; the
        // camp spawner asks for the same IdSpawn 2.
        MonstroController mc = zumbiPrefab.AddComponent<MonstroController>();
        mc.id = 2;
        // The monster's rotation axis is the Modelo child, which also holds the Animator, while
        // the body renderer sits one level below it at height 1.
        mc.eixoRot = modelo;
        mc.meshs = new[] { Malha(Novo("Corpo", modelo.transform, new Vector3(0, 1, 0))) };
        mc.DeadSond = Sons("zumbi_morte", 2);
        Zumbi_IA ia = zumbiPrefab.AddComponent<Zumbi_IA>();
        ia.CampoVisao = 8; ia.SpeedMove = 1.5f;
        ia.DelayAtack = 0.5f; ia.DelayNewAtack = 1.5f; ia.DistanceAtack = 1.5f; ia.AnguloAtack = 60; ia.DanoAtack = 10;
        ia.PreAtack = Sons("zumbi_preataque", 2);
        ia.EndAtack = Sons("zumbi_ataque", 2);
        zumbiPrefab.AddComponent<CharacterController>();
        zumbiPrefab.AddComponent<CapsuleCollider>();
        Engine.MarkAsset(zumbiPrefab);

        flechaPrefab = Novo("Flecha");
        Projetil pj = flechaPrefab.AddComponent<Projetil>();
        pj.speed = 20;
        pj.Trail = Novo("Rastro", flechaPrefab.transform);
        pj.Model = Novo("Modelo", flechaPrefab.transform);
        Malha(pj.Model);
        pj.Hit = Sons("flecha_acerto", 2);
        pj.HitFail = Sons("flecha_erro", 2);
        Engine.MarkAsset(flechaPrefab);

        popUpPrefab = Novo("PopUpText");
        popUpPrefab.AddComponent<TMPro.TextMeshPro>();
        // The TextMeshPro must be added first so GetComponent finds it; the scene's own PopUps
        // object later gets a separate PopUpText whose PopUpTextPrefab is this object.
        popUpPrefab.AddComponent<PopUpText>().PUT = popUpPrefab.GetComponent<TMPro.TextMeshPro>();
        Engine.MarkAsset(popUpPrefab);

        espadaModelo = Arma("Espada");
        arcoModelo = Arma("Arco");
        machadoModelo = Arma("Machado");
        runicaModelo = Arma("EspadaRunica");
    }
    /// <summary>
    /// A hand-held weapon model with separate 2D and 3D children, each with its own renderer, plus
    /// a trail component on the root; MarkAsset returns the object, which becomes the result.
    /// </summary>
    static GameObject Arma(string nome)
    {
        GameObject g = Novo("Modelo" + nome);
        Sprite2D3D s = g.AddComponent<Sprite2D3D>();
        s.Sprite2D = Novo("2D", g.transform);
        s.Sprite3D = Novo("3D", g.transform);
        Malha(s.Sprite2D); Malha(s.Sprite3D);
        s.Trail = g.AddComponent<MeleeWeaponTrail>();
        // The model is passed to Engine.MarkAsset like the other prefabs.
        return Engine.MarkAsset(g);
    }

    // ---- the catalogue (BancoDados), the same in every scene ----
    static itens.ArmaStatus.combo Golpe(float angulo, itens.ArmaStatus.combo.comboType tipo, bool total) =>
        new itens.ArmaStatus.combo { AngleHit = angulo, Combo = tipo, danoTotal = total };
    /// <summary>
    /// Every weapon built here has Poder 1 and TipoItem Arma, damage ranging from min to max
    /// (Espada: 10 to 20), two hit sounds named acerto_ plus the item name and one miss sound named
    /// erro_ plus the item name.
    /// </summary>
    static itens ArmaItem(string nome, itens.raridade raridade, int valor, GameObject modelo, int min, int max, float velocidade, float area, params itens.ArmaStatus.combo[] combo) => new itens
    {
        nome = nome, icon = Icone("icone_" + nome), Raridade = raridade, Poder = 1, TipoItem = itens.typeItem.Arma, valor = valor, prefabHandD = modelo,
        armaStatus = new itens.ArmaStatus { ArmaDano = new Vector2Int(min, max), ArmaSpeed = velocidade, ArmaArea = area, HitSound = Sons("acerto_" + nome, 2), failHitSound = Sons("erro_" + nome, 1), Combo = combo },
    };
    /// <summary>
    /// Fills the BancoDados component that Comum passes in; every scene calls this, so each scene's
    /// catalogue holds equal values built anew, apart from the shared prefabs.
    /// </summary>
    static void Catalogo(BancoDados bd)
    {
        // Must run first: the items, the Zumbi entry and the arrows read the prefab fields, which
        // would still be null before the first build.
        Prefabs();
        // Short name for the HorizontalD combo step, used by most swings below.
        var C = itens.ArmaStatus.combo.comboType.HorizontalD;
        // The array order fixes each entry's index: an empty itens sits at 0, then Espada at 1,
        // Arco at 2, Armadura de Couro at 3, Amuleto de Fogo at 4, Machado at 5 and Espada Rúnica
        // at 6.
        bd.Itens = new[]
        {
            new itens(),
            ArmaItem("Espada", itens.raridade.Comum, 50, espadaModelo, 10, 20, 0.5f, 2.5f,
                Golpe(60, C, false), Golpe(60, itens.ArmaStatus.combo.comboType.HorizontalE, false), Golpe(90, itens.ArmaStatus.combo.comboType.Estocada, true)),
            new itens
            {
                nome = "Arco", icon = Icone("icone_Arco"), Raridade = itens.raridade.Comum, Poder = 1, TipoItem = itens.typeItem.Arco, valor = 60, prefabHandE = arcoModelo,
                armaStatus = new itens.ArmaStatus { ArmaDano = new Vector2Int(15, 15), ArmaSpeed = 0.4f },
                arcoStatus = new itens.ArcoStatus { MunicaoPack = 20, Carregar = Sons("arco_carregar", 2) },
            },
            new itens
            {
                nome = "Armadura de Couro", icon = Icone("icone_Armadura"), Raridade = itens.raridade.Comum, Poder = 1, TipoItem = itens.typeItem.Armadura, valor = 40,
                armaduraStatus = new itens.ArmaduraStatus { ArmaduraBonusVida = 20 },
            },
            new itens
            {
                nome = "Amuleto de Fogo", icon = Icone("icone_Amuleto"), Raridade = itens.raridade.Comum, Poder = 1, TipoItem = itens.typeItem.Artefato, valor = 70,
                artefatoStatus = new itens.ArtefatoStatus { Cooldown = 10, Efeito = itens.ArtefatoStatus.efectoHit.Dano, EfeitoDano = new Vector2Int(20, 30) },
            },
            ArmaItem("Machado", itens.raridade.Comum, 55, machadoModelo, 15, 30, 0.7f, 3f, Golpe(70, C, false), Golpe(70, C, true)),
            ArmaItem("Espada Rúnica", itens.raridade.Raro, 120, runicaModelo, 25, 40, 0.4f, 2.5f, Golpe(60, C, false), Golpe(60, C, true)),
        };
        // Index 2 (Zumbi) is the only entry with damage and a prefab, and it matches the zombie
        // prefab's id and the spawner's IdSpawn. The two dummies at 0 and 1 have 100000 life and
        // no prefab.
        bd.Monstros = new[]
        {
            new monstros { nome = "Boneco", vida = 100000 },
            new monstros { nome = "Boneco de Palha", vida = 100000 },
            new monstros { nome = "Zumbi", vida = 60, dano = 10, prefab = zumbiPrefab },
        };
        // Five skins, each with an eye type, eye height and eye colour, in the order NovaSkin
        // takes them.
        bd.skin = new[]
        {
            NovaSkin("Padrao", Skin.tipoSkin.Custom, 1, 0, new Color32(60, 40, 20, 255)),
            NovaSkin("Aventureira", Skin.tipoSkin.Outros, 2, 1, new Color32(20, 90, 200, 255)),
            NovaSkin("Robo", Skin.tipoSkin.Games, 8, 0, new Color32(200, 30, 30, 255)),
            NovaSkin("Pirata", Skin.tipoSkin.Youtubers, 3, 0, new Color32(0, 0, 0, 255)),
            NovaSkin("Mago", Skin.tipoSkin.Parceiros, 6, 1, new Color32(120, 0, 160, 255)),
        };
        // Two arrow kinds that share the arrow prefab; the fire arrow starts with 10 and the plain
        // arrow with 0.
        bd.flecha = new[]
        {
            new Flecha { nome = "Flecha de Fogo", quantidade = 10, icon = Tex("icone_flecha_fogo"), prefab = flechaPrefab, dano = 20, Disparo = Sons("disparo_fogo", 1) },
            new Flecha { nome = "Flecha", quantidade = 0, icon = Tex("icone_flecha"), prefab = flechaPrefab, dano = 10, Disparo = Sons("disparo", 2) },
        };
    }
    /// <summary>
    /// Each skin gets a 16×16 icon and a 64×64 texture, named skin_icone_ plus the name and skin_
    /// plus the name.
    /// </summary>
    static Skin NovaSkin(string nome, Skin.tipoSkin grupo, int olho, int altura, Color32 cor) => new Skin
    {
        Icon = Tex("skin_icone_" + nome), textura = Tex("skin_" + nome, 64, 64), Grupo = grupo, typeOlho = olho, alturaOlho = altura, corOlho = cor,
    };

    // ---- parts every scene has ----
    static TextAsset Pacote(string arquivo) => new TextAsset(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Idiomas", arquivo)));
    /// <summary>
    /// Each pack has a normal and a pressed texture, named nome+i and nome_press+i, with a border
    /// of 4.
    /// </summary>
    static Hud.packSkin[] Packs(string nome, int n)
    {
        Hud.packSkin[] p = new Hud.packSkin[n];
        for (int i = 0; i < n; i++) p[i] = new Hud.packSkin { normal = Tex(nome + i), Press = Tex(nome + "_press" + i), Border = 4 };
        return p;
    }
    /// <summary>
    /// Builds what all three scenes share and returns the Scripts object, so the caller can add its
    /// scene's scripts to it.
    /// </summary>
    static GameObject Comum(Vector3 posCamera, Vector3 rotCamera)
    {
        GameObject cam = Novo("Main Camera", null, posCamera);
        // The MainCamera tag is what lets Camera.main find this camera, and Host.Screen projects
        // objects through it.
        cam.tag = "MainCamera";
        cam.transform.eulerAngles = rotCamera;
        cam.AddComponent<Camera>();
        cam.AddComponent<PostProcessLayer>();
        PostProcessProfile perfil = new PostProcessProfile { name = "Perfil" };
        perfil.settings.Add(new PostProcessEffectSettings { name = "AmbientOcclusion" });
        perfil.settings.Add(new PostProcessEffectSettings { name = "Efeitos" });
        cam.AddComponent<PostProcessVolume>().sharedProfile = perfil;

        GameObject scripts = Novo("Scripts");
        Catalogo(scripts.AddComponent<BancoDados>());
        // Each language reads two text files from the Idiomas folder next to the executable at
        // scene build time, so a missing file fails the whole scene build.
        scripts.AddComponent<Linguagem>().Idiomas = new[]
        {
            new Linguagem.idiomas { nome = "English", icon = Tex("bandeira_en"), PacoteInterface = Pacote("Ingles.txt"), PacoteItens = Pacote("Ingles_Itens.txt") },
            new Linguagem.idiomas { nome = "Português", icon = Tex("bandeira_pt"), PacoteInterface = Pacote("Portugues.txt"), PacoteItens = Pacote("Portugues_Itens.txt") },
            new Linguagem.idiomas { nome = "Español", icon = Tex("bandeira_es"), PacoteInterface = Pacote("Espanhol.txt"), PacoteItens = Pacote("Espanhol_Itens.txt") },
        };
        AudioController ac = scripts.AddComponent<AudioController>();
        // The AudioController's instance is the Som prefab, which holds only an AudioSource.
        ac.instanceInspector = somPrefab;
        ac.masterMixerInsp = new AudioMixer { name = "Mixer" };
        Hud hud = scripts.AddComponent<Hud>();
        hud.skinGUI = new GUISkin();
        hud.fonts = new[] { new Font { name = "Titulo" }, new Font { name = "Texto" } };
        hud.BoxPack = Packs("caixa", 3);
        hud.ButtonPack = Packs("botao", 4);
        hud.TriggerTexture = Texs("gatilho", 2);
        hud.typeItem = Texs("tipo", 6);
        return scripts;
    }
    /// <summary>
    /// Needs the Scripts object from Comum, because the Configuration component that refers to the
    /// light is added there. The light is placed 20 units up.
    /// </summary>
    static void Sol(GameObject scripts)
    {
        GameObject sol = Novo("Sol", null, new Vector3(0, 20, 0));
        sol.AddComponent<Light>();
        scripts.AddComponent<Configuration>().Sol = sol;
    }

    /// <summary>The hero model: body, eyes of four parts (OlhosAnim), head and both hands.</summary>
    static CustomPlayer Heroi(GameObject raiz, Transform modelo, AudioClip[] passos)
    {
        // CustomPlayer goes on raiz, while every model part goes under modelo. In Inicio these are
        // the same object; in the camp, modelo is the Modelo child that carries the Animator.
        CustomPlayer cp = raiz.AddComponent<CustomPlayer>();
        cp.modelCorp = Novo("Corpo", modelo, new Vector3(0, 1, 0));
        Malha(cp.modelCorp);
        // The head is at height 1.6 and holds the eyes. Inicio looks the head up by the name
        // Cabeca, so that name must stay as it is.
        GameObject cabeca = Novo("Cabeca", modelo, new Vector3(0, 1.6f, 0));
        cp.olho = Novo("Olhos", cabeca.transform);
        OlhosAnim olhos = cp.olho.AddComponent<OlhosAnim>();
        olhos.olho = new GameObject[4];
        // Each of the four eye parts gets its own renderer, under the Olhos object that carries
        // OlhosAnim.
        for (int i = 0; i < 4; i++) { olhos.olho[i] = Novo("Olho" + i, cp.olho.transform); Malha(olhos.olho[i]); }
        cp.MaoD = Novo("MaoD", modelo, new Vector3(0.5f, 1, 0));
        cp.MaoE = Novo("MaoE", modelo, new Vector3(-0.5f, 1, 0));
        cp.StepSounds = passos;
        return cp;
    }

    // ---- scene 0: the main menu ----
    public static void Inicio()
    {
        // The camera starts at (0, 1.5, -6) with no rotation, so it faces +z toward the hero at
        // the origin.
        GameObject scripts = Comum(new Vector3(0, 1.5f, -6), Vector3.zero);
        Sol(scripts);

        GameObject heroi = Novo("Heroi");
        // The 180° yaw turns the hero to face -z, toward the camera.
        heroi.transform.eulerAngles = new Vector3(0, 180, 0);
        Heroi(heroi, heroi.transform, Sons("passo", 3));
        // The gaze target is at the head's height of 1.6, halfway between hero and camera.
        // MouseMove on it moves the target, and the head's LookAtTarget follows it.
        GameObject alvo = Novo("AlvoDoOlhar", null, new Vector3(0, 1.6f, -3));
        alvo.AddComponent<MouseMove>();
        // _target is a private inspector field, so Campo sets it through reflection.
        Campo(heroi.transform.Find("Cabeca").gameObject.AddComponent<LookAtTarget>(), "_target", alvo.transform);

        GameObject[] postos = new GameObject[4];
        // Camera positions EixoPos0 to EixoPos3 for the menu; positions 0 and 2 equal the camera's
        // start.
        Vector3[] pos = { new Vector3(0, 1.5f, -6), new Vector3(-1.5f, 1.4f, -4.5f), new Vector3(0, 1.5f, -6), new Vector3(1.5f, 1.2f, -3.5f) };
        for (int i = 0; i < 4; i++) postos[i] = Novo("EixoPos" + i, null, pos[i]);

        Hud_MenuPrincipal menu = scripts.AddComponent<Hud_MenuPrincipal>();
        menu.Player = heroi;
        menu.icons = Texs("menu_icone", 5);
        menu.Template = Texs("menu_modelo", 1);
        menu.EixoPos = postos;
        menu.speedCam = 2;
        menu.iconFontSkin = Texs("fonte_skin", 3);
        scripts.AddComponent<Hud_Menu>().icons = Texs("config_icone", 7);
    }

    // ---- scene 2: the loading screen ----
    public static void Loading()
    {
        // The loading scene has no Sol and no hero; it only adds LoadingScreenControl to the
        // shared parts.
        GameObject scripts = Comum(Vector3.zero, Vector3.zero);
        LoadingScreenControl lsc = scripts.AddComponent<LoadingScreenControl>();
        // Each entry pairs a name with a background texture.
        lsc.Mapas = new[]
        {
            new LoadingScreenControl.mapas { nome = "Menu", Background = Tex("fundo_menu") },
            new LoadingScreenControl.mapas { nome = "Acampamento", Background = Tex("fundo_acampamento") },
        };
        lsc.animIcon = Tex("carregando", 80, 192);
    }

    // ---- scene 1: the camp ----
    static GameObject Controle<T>(string nome, Transform pai, Vector3 pixels) where T : Component
    {
        // Joystick and JoystickButton read transform.position as screen pixels. Controles has no
        // parent and stays at the origin, so the local position given here is also the pixel
        // position.
        GameObject g = Novo(nome, pai, pixels);
        g.AddComponent<Image>();
        g.AddComponent<T>();
        return g;
    }
    /// <summary>
    /// Builds the camp: player, camera and shared scripts, ground, NPC, spawner, lever, training
    /// dummy, touch controls and the HUD scripts that link to them.
    /// </summary>
    public static void Acampamento()
    {
        // The player comes first, so that its Start (gear) runs before the HUD's.
        GameObject jogador = Novo("Jogador");
        GameObject modelo = Novo("Modelo", jogador.transform);
        PlayerController pc = jogador.AddComponent<PlayerController>();
        // The Animator and EventAnimator share the Modelo child. Host's event command finds that
        // EventAnimator and sends its message to every component on this object.
        pc.Anim = modelo.AddComponent<Animator>();
        modelo.AddComponent<EventAnimator>().eixo = jogador;
        CustomPlayer cp = Heroi(jogador, modelo.transform, Sons("passo", 3));
        // The player's renderer list is the body renderer that Heroi made.
        pc.meshs = new[] { cp.modelCorp.GetComponent<Renderer>() };
        pc.PoteSound = Som("pocao");
        pc.MoveSpeed = 5;
        jogador.AddComponent<CharacterController>();
        jogador.AddComponent<Outline>();

        // Camera 25 units behind the player along its view, as Hud_Character keeps it.
        Vector3 rotCamera = new Vector3(50, 0, 0);
        // Euler (50, 0, 0) turns forward into about (0, -0.766, 0.643); negated and scaled by 25,
        // this gives a camera at about (0, 19.2, -16.1), looking down at the origin.
        GameObject scripts = Comum(-(Quaternion.Euler(rotCamera) * Vector3.forward) * 25, rotCamera);
        Sol(scripts);

        // The 60×1×60 box centred at y = -0.5 has its top at y = 0 and spans -30 to 30 on x and z.
        GameObject chao = Novo("Chao", null, new Vector3(0, -0.5f, 0));
        chao.AddComponent<BoxCollider>().size = new Vector3(60, 1, 60);
        // The 2-unit-wide wall centred at x = 31 covers x = 30 to 32, just past the ground's +x
        // edge only.
        GameObject borda = Novo("Borda", null, new Vector3(31, -0.5f, 0));
        borda.layer = CamadaBorda;
        borda.AddComponent<BoxCollider>().size = new Vector3(2, 1, 60);

        // A second hero 100 units below the ground, inactive and without step sounds, used as
        // Hud_Character's viewer together with the 512×512 render texture.
        GameObject visualizador = Novo("Visualizador", null, new Vector3(0, -100, 0));
        Heroi(visualizador, visualizador.transform, new AudioClip[0]);
        visualizador.SetActive(false);

        GameObject controles = Novo("Controles");
        // The joystick's centre is at pixel (220, 300) and its radius is 150 px.
        GameObject joystick = Controle<Joystick>("Joystick", controles.transform, new Vector3(220, 300, 0));
        Joystick js = joystick.GetComponent<Joystick>();
        js.raio = 150;
        js.handle = Novo("Pegador", joystick.transform);
        js.handle.AddComponent<Image>();
        JoystickButton[] botoes = new JoystickButton[2];
        // Both buttons are at x = 1750 px: index 0, the attack button, is at y = 300 and index 1,
        // the bow button, at y = 540. InputController is given them in that order.
        Vector3[] posBotao = { new Vector3(1750, 300, 0), new Vector3(1750, 540, 0) };
        for (int i = 0; i < 2; i++)
        {
            GameObject b = Controle<JoystickButton>(i == 0 ? "BotaoAtaque" : "BotaoArco", controles.transform, posBotao[i]);
            botoes[i] = b.GetComponent<JoystickButton>();
            botoes[i].raio = 100;
            // animHit[0] is the button itself and animHit[1] an Icone child, which gets its own
            // Image.
            botoes[i].animHit = new[] { b, Novo("Icone", b.transform) };
            botoes[i].animHit[1].AddComponent<Image>();
        }

        // On layer 8 with a collider, so Hud_Character's mask can hit it; the shop uses it as its
        // NPC.
        GameObject ferreiro = Novo("Ferreiro", null, new Vector3(-6, 0, 6));
        ferreiro.layer = CamadaClicavel;
        ferreiro.AddComponent<NPC>();
        ferreiro.AddComponent<CapsuleCollider>();

        GameObject spawn = Novo("Spawn", null, new Vector3(12, 0, 8));
        MobSpawn ms = spawn.AddComponent<MobSpawn>();
        // IdSpawn 2 selects Monstros[2], the Zumbi, whose prefab is the zombie prefab.
        ms.IdSpawn = 2; ms.positionSpawn = spawn.transform; ms.delaySpawn = 3; ms.areaSpawn = 1.5f; ms.maxSpawn = 3;

        GameObject alavanca = Novo("Alavanca", null, new Vector3(6, 0, 3));
        alavanca.layer = CamadaClicavel;
        alavanca.AddComponent<AudioSource>();
        alavanca.AddComponent<CapsuleCollider>();
        // The lever's InteractionPrefab is the spawner object.
        Interruptor it = alavanca.AddComponent<Interruptor>();
        it.InteractionPrefab = spawn;
        it.OnSound = Som("alavanca_liga");
        it.OffSound = Som("alavanca_desliga");
        it.RotEixoAnim = Novo("Haste", alavanca.transform, new Vector3(0, 0.5f, 0));

        // A training dummy 2.5 units in front of the player start, configured through StartConfig
        // rather than a prefab.
        GameObject boneco = Novo("Boneco", null, new Vector3(0, 0, 2.5f));
        MonstroController mc = boneco.AddComponent<MonstroController>();
        mc.StartConfig = true;
        mc.eixoRot = Novo("Modelo", boneco.transform);
        mc.meshs = new[] { Malha(Novo("Corpo", mc.eixoRot.transform, new Vector3(0, 1, 0))) };
        boneco.AddComponent<CharacterController>();

        Novo("PopUps").AddComponent<PopUpText>().PopUpTextPrefab = popUpPrefab;

        // Added after Comum and Sol, on the same Scripts object as the other HUD scripts.
        Hud_Character hc = scripts.AddComponent<Hud_Character>();
        hc.PlayerSelection = jogador;
        hc.icons = Texs("hud_icone", 23);
        hc.template = Texs("hud_modelo", 1);
        hc.CamViwer = visualizador;
        hc.materialCamViwer = new RenderTexture(512, 512, 16) { name = "Visualizador" };
        // 1 << 8 = 256 selects only layer 8, the blacksmith and the lever.
        hc.layerMask = 1 << CamadaClicavel;
        scripts.AddComponent<Hud_Menu>().icons = Texs("config_icone", 7);
        Hud_Loja loja = scripts.AddComponent<Hud_Loja>();
        loja.icons = Texs("loja_icone", 6);
        loja.Template = Tex("loja_modelo");
        loja.NPC = ferreiro;
        loja.sounds = Sons("ferreiro", 3);
        loja.playerAtual = pc;
        loja.ValorCompra = 89;
        // Links the player to the on-screen joystick and to both buttons.
        InputController ic = scripts.AddComponent<InputController>();
        ic.PC = pc;
        ic.virtualJoystick = js;
        ic.virtualButtonAtack = botoes[0];
        ic.virtualButtonArco = botoes[1];
    }
}
