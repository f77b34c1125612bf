/*
 * Draws the character HUD with Unity's immediate-mode GUI and keeps the main camera trailing the
 * selected player. Awake parents the main camera to PlayerSelection, Start pulls the skin, fonts
 * and type icons from Hud.thisComponent, and UpdateGUI caches the PlayerController whose fields
 * OnGUI reads each pass. The Aba field holds the panel state: 0 is the bottom bar with artefacts,
 * pots, health, ammo and money, and 1 is the inventory with equipment slots, a scrolling bag and a
 * detail panel for the selected item. SetAba changes that state and switches the sibling
 * InputController, Hud_Loja and Hud_Menu components. BagSelection links clicks in one OnGUI pass
 * to the detail panel drawn in later passes.
 */
using UnityEngine;

public class Hud_Character : MonoBehaviour
{
    public GameObject PlayerSelection;
    /// <summary>
    /// icons is read only by fixed indices throughout OnGUI, so reordering the array in the
    /// inspector changes which image each slot draws.
    /// </summary>
    public Texture[] icons, template;
    /// <summary>
    /// Panel state set only through SetAba: -1 menu, 0 main bar, 1 inventory, 2 shop; only 0 and 1
    /// draw anything here.
    /// </summary>
    private int Aba;
    /// <summary>
    /// Local target position of the parented main camera; Update eases the camera toward it and
    /// UpdateCamDis overwrites it.
    /// </summary>
    private Vector3 endPos = new Vector3(-17.5f, 20, 16.5f);
    private GameObject CameraMain;
    private GUISkin skinGUI;
    private Font[] fonts;
    private Texture[] typeItem;
    /// <summary>
    /// Per-artefact maximum cooldowns used as divisors for the cooldown overlay; UpdateGUI replaces
    /// this array with the player's own.
    /// </summary>
    float[] delayArtefatoMax = new float[3];
    /// <summary>
    /// raridade is indexed by the item's Raridade cast to int, and textos by fixed positions 0 to
    /// 9, so replacement arrays from UpdateLinguage must keep this order and length.
    /// </summary>
    string[] raridade = new string[] { "COMUM", "RARO", "UNICO" }, textos = new string[] {
        "Força", "Velocidade", "Municao", "Área", "Reciclar", "Encantamentos", "Desequipar", "Equipar"
        , "de dano corpo a corpo.", "de dano a distancia."
    };
    /// <summary>
    /// Encodes the selected slot: -1 none, 0 and up a bag index, -4/-3/-2 the weapon, armour and
    /// bow slots, -7/-6/-5 artefact slots 0 to 2.
    /// </summary>
    int BagSelection = -1;
    /// <summary>
    /// Half-transparent black used to draw the drop shadow under each slot before the slot itself.
    /// </summary>
    Color ColorFade = new Color(0, 0, 0, 0.5f);
    Color32 ColorEncantamento = new Color32(211, 114, 244, 255);

    // Use this for initialization
    public void Start()
    {
        // Start runs after every Awake, so Hud.thisComponent must already be assigned by the Hud
        // component when these shared assets are copied.
        skinGUI = Hud.thisComponent.skinGUI;
        fonts = Hud.thisComponent.fonts;
        typeItem = Hud.thisComponent.typeItem;

        // Fills PC before the first OnGUI pass, which dereferences it on every draw.
        UpdateGUI();
    }

    [Header("Menu Viwer")]
    public GameObject CamViwer;
    public RenderTexture materialCamViwer;

    private void Awake()
    {
        // Camera.main must exist when this Awake runs; the static instance is published here so
        // other components can reach this HUD.
        CameraMain = Camera.main.gameObject;
        thisComponent = this;
        // Without PlayerSelection the camera is not reparented and outline stays null, yet
        // Update's main-panel branch reads both.
        if (PlayerSelection)
        {
            CameraMain.transform.parent = PlayerSelection.transform;
            // Starting follow distance of 25 units.
            UpdateCamDis(25);
            outline = PlayerSelection.GetComponent<Outline>();
        }
    }

    public void UpdateCamDis(float newDis)
    {
        // Samples the camera's forward vector once per call, so later rotation of the camera does
        // not move endPos until this is called again.
        CameraForward = CameraMain.transform.forward;
        // Places the target newDis units back along that forward vector; for newDis 25 the target
        // is -forward * 25.
        endPos = -CameraForward * newDis;
    }
    Vector3 CameraForward;
    float alpha;
    void Update()
    {
        // Moves at most 10 units per second toward endPos, so a change of distance eases in
        // instead of jumping.
        CameraMain.transform.localPosition = Vector3.MoveTowards(CameraMain.transform.localPosition, endPos, 10 * Time.deltaTime);

        // Cycles alpha on each Space press: 1 goes to 0.5, 0.5 goes to 0, and any other value
        // (including the starting 0) goes to 1.
        if (Input.GetKeyDown(KeyCode.Space)) alpha = alpha == 1 ? 0.5f : (alpha == 0.5f ? 0 : 1);

        if (Aba == 0)
        {
            RaycastHit hit;
            // Only a left-click on this frame whose ray hits a collider in layerMask counts; an
            // Interruptor takes priority over an NPC on the same object.
            if (Input.GetKeyDown(KeyCode.Mouse0) && Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit, Mathf.Infinity, layerMask))
            {

                if (hit.transform.GetComponent<Interruptor>())
                {
                    hit.transform.GetComponent<Interruptor>().Interaction();
                }
                else if (hit.transform.GetComponent<NPC>())
                {
                    SetAba(2);
                    // Returning skips the outline update, because SetAba(2) has left the main
                    // panel.
                    return;
                }
            }

            // Lights the outline whenever a thin sphere cast from the player along -CameraForward,
            // reaching as far as the camera, hits something between them.
            outline.enabled = Physics.SphereCast(PlayerSelection.transform.position, 0.1f, -CameraForward, out hit, Vector3.Distance(PlayerSelection.transform.position, CameraMain.transform.position));
        }
    }
    [HideInInspector]
    public static Hud_Character thisComponent;
    public LayerMask layerMask;
    Outline outline;
    float animHP;
    float delayPoteMax;
    PlayerController PC;
    Vector2 scrollInventario;

    // Atualiza os itens da HUD
    public void UpdateGUI()
    {// Atualiza o Painel de Menu
        PC = PlayerSelection.GetComponent<PlayerController>();
        // Caches cooldown maxima so OnGUI can turn the current cooldowns into fill ratios; call
        // UpdateGUI again after the player's gear changes.
        delayArtefatoMax = PC.ArtefatosDelay;
        delayPoteMax = PC.PoteDelay;
        // Pushes the current weapon and bow icons to the input overlay.
        InputController.UpdateIcons(PC.arma.icon, PC.arco.icon);

        // Atualiza o modelo 3d do Menu
        upCam();
    }
    public void upCam()
    {
        // Refreshes the 3D preview model only when a viewer object is assigned.
        if (CamViwer) PlayerSelection.GetComponent<CustomPlayer>().transferirVisual(CamViwer);
    }
    public void UpdateLinguage()
    {
        // Replaces both label arrays with the active language's; OnGUI reads them directly, so the
        // change shows on the next GUI pass.
        Linguagem.idiomas linguagemAtual = Linguagem.GetText();
        raridade = linguagemAtual.Character_Raridade;
        textos = linguagemAtual.Character_Textos;
    }

    //Aba = 1 = Ver Equipamentos, Aba = 2 = Ver outras Armas
    public void SetAba(int value)
    {
        // Each call sets every listed panel on or off from the new value, so exactly one of input,
        // shop or menu is shown, and the preview viewer is active only in the inventory.
        CamViwer.SetActive(value == 1);
        // The preview is rebuilt on entering the inventory so it shows the current equipment.
        if (value == 1) upCam();
        GetComponent<InputController>().Show(value == 0);
        GetComponent<Hud_Loja>().Ativar(value == 2);
        GetComponent<Hud_Menu>().Ativar(value == -1);
        Aba = value;
    }
    void OnGUI()
    {
        GUI.skin = skinGUI;
        GUI.skin.label.alignment = TextAnchor.UpperLeft;
        // Screen.height / 100 is integer division before the float conversion, so a 1080-pixel
        // screen gives a unit of 10 and every layout number below is a multiple of that unit.
        float scaleGUI = Screen.height / 100;
        int newScaleGUI = (int)scaleGUI;

        if (Aba == 0)
        {
            // Botão de Menu
            GUI.color = Color.black;
            // The black box under the menu button gives it a dark backing before the button and
            // glyph are drawn over it.
            GUI.Box(new Rect(Screen.width - newScaleGUI * 16, 3 * newScaleGUI, 13 * newScaleGUI, 13 * newScaleGUI), "");
            GUI.color = Color.white;
            if (Hud.Button(new Rect(Screen.width - newScaleGUI * 16, 3 * newScaleGUI, 13 * newScaleGUI, 13 * newScaleGUI), "", Color.white, 3))
            {
                SetAba(-1);
            }
            GUI.DrawTexture(new Rect(Screen.width - newScaleGUI * 13, 6 * newScaleGUI, 7 * newScaleGUI, 7 * newScaleGUI), icons[19]);

            // The bottom bar is 109 units wide and 16 tall, centred horizontally and resting on
            // the bottom edge of the screen.
            Vector2 hudSize = new Vector2(newScaleGUI * 109, newScaleGUI * 16);
            Vector2 hudPos = new Vector2(Screen.width / 2 - hudSize.x / 2, Screen.height - hudSize.y);
            GUI.DrawTexture(new Rect(hudPos.x, hudPos.y + (hudSize.y - newScaleGUI * 9), hudSize.x, newScaleGUI * 9), icons[0]);
            Hud.CreateBar(new Rect(hudPos.x + newScaleGUI * 20, hudPos.y + (hudSize.y - newScaleGUI * 3), newScaleGUI * 27, newScaleGUI * 0.75f), icons[5], 1, 1);
            Hud.CreateBar(new Rect(hudPos.x + newScaleGUI * 61.5f, hudPos.y + (hudSize.y - newScaleGUI * 3), newScaleGUI * 27, newScaleGUI * 0.75f), icons[5], 1, 1);

            // Pontos de Encantamento
            GUI.skin.label.font = fonts[0];
            GUI.skin.label.fontSize = (int)(scaleGUI * 4);
            GUI.color = ColorEncantamento;
            GUI.DrawTexture(new Rect(hudPos.x + newScaleGUI, hudPos.y + newScaleGUI * 7f, newScaleGUI * 3, newScaleGUI * 5), icons[17], ScaleMode.ScaleToFit);
            GUI.color = Color.white;
            GUI.skin.label.alignment = TextAnchor.MiddleCenter;
            // Enchantment points of the player, centred over the icon drawn just before.
            GUI.Label(new Rect(hudPos.x - newScaleGUI * 2, hudPos.y + newScaleGUI * 3f, newScaleGUI * 9, newScaleGUI * 5), PC.PontoEncantamento.ToString(""));

            // Botão do Inventario
            if (GUI.Button(new Rect(hudPos.x + newScaleGUI * 7, hudPos.y + newScaleGUI * 3, newScaleGUI * 8, newScaleGUI * 8), "") || Input.GetKeyDown(KeyCode.I))
            {
                SetAba(1);
                return;
            }
            GUI.color = ColorFade;
            GUI.DrawTexture(new Rect(hudPos.x + newScaleGUI * 7, hudPos.y + newScaleGUI * 4, newScaleGUI * 8, newScaleGUI * 8), icons[13]);
            GUI.color = Color.white;
            GUI.DrawTexture(new Rect(hudPos.x + newScaleGUI * 7, hudPos.y + newScaleGUI * 3, newScaleGUI * 8, newScaleGUI * 8), icons[13]);

            // Artefatos
            for (int i = 0; i < 3; i++)
            {
                // Three artefact slots, 9 units square, spaced 10 units apart starting 18 units
                // in.
                Rect rectArtefato = new Rect(hudPos.x + newScaleGUI * 18 + newScaleGUI * 10 * i, hudPos.y + newScaleGUI * 2, newScaleGUI * 9, newScaleGUI * 9);
                if (GUI.Button(rectArtefato, ""))
                {
                    PC.ArtefatoActive(i);
                }
                GUI.color = ColorFade;
                GUI.DrawTexture(new Rect(rectArtefato.x, rectArtefato.y + newScaleGUI, rectArtefato.width, rectArtefato.height), icons[1]);
                GUI.color = Color.white;
                GUI.DrawTexture(rectArtefato, icons[1]);
                if (PC.artefato[i].id > 0)
                {
                    // Fraction of cooldown left; a positive value draws a translucent overlay and
                    // dims the icon.
                    float delayAtual = PC.ArtefatosDelayAtual[i] / delayArtefatoMax[i];
                    if (delayAtual > 0)
                    {
                        // The overlay height scales with that fraction and is anchored to the
                        // slot's bottom: with unit 10, height 90 and fraction 0.5, sizeDelay is 39
                        // and the overlay starts 10 + (90 - 20 - 39) = 41 pixels below the slot's
                        // top.
                        int sizeDelay = (int)((rectArtefato.height - 12) * delayAtual);
                        GUI.color = new Color(1, 1, 1, 0.5f);
                        GUI.DrawTexture(new Rect(rectArtefato.x, rectArtefato.y + newScaleGUI + (rectArtefato.height - newScaleGUI * 2 - sizeDelay), rectArtefato.width, sizeDelay), icons[5]);
                        // Leaves the tint at half grey so the artefact icon drawn next appears
                        // dimmed while cooling down.
                        GUI.color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
                    }
                    GUI.DrawTexture(new Rect(rectArtefato.x, rectArtefato.y + newScaleGUI, rectArtefato.width, rectArtefato.height - newScaleGUI * 2), PC.artefato[i].icon.texture, ScaleMode.ScaleToFit);
                }
                GUI.color = Color.white;
                GUI.DrawTexture(rectArtefato, icons[2]);
            }

            // Potes
            for (int i = 0; i < 3; i++)
            {
                Rect rectPote = new Rect(hudPos.x + newScaleGUI * 61.5f + newScaleGUI * 10 * i, hudPos.y + newScaleGUI * 2, newScaleGUI * 9, newScaleGUI * 9);
                // All three pot slots are buttons, but only the first triggers PC.PoteActive.
                if (GUI.Button(rectPote, "") && i == 0)
                {
                    PC.PoteActive();
                }
                GUI.color = ColorFade;
                GUI.DrawTexture(new Rect(rectPote.x, rectPote.y + newScaleGUI, rectPote.width, rectPote.height), icons[1]);
                GUI.color = Color.white;
                GUI.DrawTexture(rectPote, icons[1]);
                if (i == 0)
                {
                    // Same cooldown overlay as for artefacts, driven by the single pot cooldown.
                    float delayAtual = PC.PoteDelayAtual / delayPoteMax;
                    if (delayAtual > 0)
                    {
                        int sizeDelay = (int)((rectPote.height - 12) * delayAtual);
                        GUI.color = new Color(1, 1, 1, 0.5f);
                        GUI.DrawTexture(new Rect(rectPote.x, rectPote.y + newScaleGUI + (rectPote.height - newScaleGUI * 2 - sizeDelay), rectPote.width, sizeDelay), icons[5]);
                        GUI.color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
                    }
                    GUI.DrawTexture(new Rect(rectPote.x, rectPote.y + newScaleGUI, rectPote.width, rectPote.height - newScaleGUI * 2), icons[15], ScaleMode.ScaleToFit);
                    GUI.color = Color.white;
                }
                else
                {
                    // Slots 1 and 2 draw icons[21] and icons[22] with no cooldown or action.
                    GUI.DrawTexture(new Rect(rectPote.x, rectPote.y + newScaleGUI, rectPote.width, rectPote.height - newScaleGUI * 2), icons[21 + i - 1], ScaleMode.ScaleToFit);
                }
                GUI.DrawTexture(rectPote, icons[2]);
            }

            // Vida
            GUI.color = ColorFade;
            GUI.DrawTexture(new Rect(hudPos.x + newScaleGUI * 46.25f, hudPos.y + newScaleGUI, newScaleGUI * 16, newScaleGUI * 13.5f), icons[3]);
            GUI.color = Color.white;
            GUI.DrawTexture(new Rect(hudPos.x + newScaleGUI * 46.25f, hudPos.y, newScaleGUI * 16, newScaleGUI * 13.5f), icons[3]);
            // animHP is the missing fraction of health; posHP turns it into a pixel offset over a
            // 10-unit-tall fill.
            animHP = 1 - PC.VidaAtual / PC.Vida;
            float posHP = animHP * newScaleGUI * 10;
            // The group is pushed down by posHP while the fill inside is drawn at -posHP, so the
            // fill stays in place on screen and the group clips off its top: at half health with
            // unit 10 the top 50 pixels are hidden.
            GUI.BeginGroup(new Rect(hudPos.x + newScaleGUI * 46.25f, hudPos.y + posHP + newScaleGUI * 1.75f, newScaleGUI * 16, newScaleGUI * 13.5f));
            GUI.DrawTexture(new Rect(newScaleGUI * 1.25f, -posHP, newScaleGUI * 13.5f, newScaleGUI * 10), icons[4]);
            GUI.EndGroup();
            GUI.skin.label.alignment = TextAnchor.MiddleCenter;
            GUI.Label(new Rect(hudPos.x + newScaleGUI * 46.25f, hudPos.y + newScaleGUI, newScaleGUI * 17, newScaleGUI * 10), PC.VidaAtual + "");

            // Municao
            GUI.color = ColorFade;
            GUI.DrawTexture(new Rect(hudPos.x + newScaleGUI * 93.5f, hudPos.y + newScaleGUI * 3f, newScaleGUI * 8, newScaleGUI * 9), icons[14]);
            GUI.color = Color.white;
            // The last entry of municoes is treated as the current ammo, so the list must hold at
            // least one entry.
            BancoDados.Flecha municaoAtual = PC.municoes[PC.municoes.Count - 1];
            GUI.DrawTexture(new Rect(hudPos.x + newScaleGUI * 93.5f, hudPos.y + newScaleGUI * 2f, newScaleGUI * 8, newScaleGUI * 9), municaoAtual.icon, ScaleMode.ScaleToFit);
            GUI.skin.label.fontSize = (int)(scaleGUI * 4);
            GUI.skin.label.alignment = TextAnchor.UpperLeft;
            Hud.LabelShadown(new Rect(hudPos.x + newScaleGUI * 93.5f, hudPos.y + newScaleGUI * 2f, newScaleGUI * 8, newScaleGUI * 9), municaoAtual.quantidade + "", Color.white, 1);

            // Dinheiro
            GUI.DrawTexture(new Rect(hudPos.x + newScaleGUI * 104, hudPos.y + newScaleGUI * 7f, newScaleGUI * 5, newScaleGUI * 5), icons[16], ScaleMode.ScaleToFit);
            GUI.skin.label.alignment = TextAnchor.MiddleCenter;
            GUI.Label(new Rect(hudPos.x + newScaleGUI * 102, hudPos.y + newScaleGUI * 3f, newScaleGUI * 9, newScaleGUI * 5), PC.Dinheiro.ToString(""));
        }
        else if (Aba == 1)
        {// Inventario
            // Full-screen backdrop of the inventory.
            GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), icons[10]);
            Rect newRect = new Rect(newScaleGUI * 2, newScaleGUI * 2, newScaleGUI * 12, newScaleGUI * 6);
            GUI.skin.label.fontSize = (int)(5 * scaleGUI);
            GUI.skin.label.font = fonts[0];
            Hud.ShowMoney(newRect, icons[16], PC.Dinheiro, newScaleGUI * 0.25f);
            // The inventory needs 189 units across; if that exceeds the screen width the unit is
            // recomputed from width: a 1280x1080 screen gives 10 first, 1890 overflows, so the
            // unit becomes 1280 / 190 = 6.
            if (newScaleGUI * 189 > Screen.width)
            {
                scaleGUI = Screen.width / 190;
                newScaleGUI = (int)scaleGUI;
            }
            // The 189 units are the 70-unit equipment column, the 55-unit bag, a 2-unit gap and
            // the 62-unit detail panel; inv starts as the first column and is shifted right for
            // each later one.
            Rect inv = new Rect(Screen.width / 2 - newScaleGUI * 189 / 2, Screen.height / 2 - newScaleGUI * 92 / 2, newScaleGUI * 70, newScaleGUI * 92);
            // The render texture is drawn as the character preview in the equipment column.
            GUI.DrawTexture(new Rect(inv.x, inv.y + newScaleGUI * 11, newScaleGUI * 70, newScaleGUI * 70), materialCamViwer, ScaleMode.ScaleToFit);

            GUI.skin.label.fontSize = (int)(scaleGUI * 4);
            GUI.skin.label.font = fonts[0];
            GUI.skin.label.alignment = TextAnchor.MiddleCenter;
            if (Hud.Button(new Rect(Screen.width - newScaleGUI * 9, newScaleGUI * 5, newScaleGUI * 6, newScaleGUI * 6), "x", Color.white, 3))
            {
                // Returning after the close button stops this pass from drawing inventory content
                // after the panel has been switched back.
                SetAba(0);
                return;
            }
            // Centres three 14-unit slots spaced 21 apart: (70 - (42 + 14)) / 2 = 7 units of
            // margin.
            float SizeArma = (inv.width - (newScaleGUI * 21 * 2 + newScaleGUI * 14)) / 2;
            // Slot order is weapon, armour, bow, so index i maps to BagSelection -4 + i and to the
            // matching type icon.
            BancoDados.itens[] equip = new BancoDados.itens[] { PC.arma, PC.armadura, PC.arco };
            Texture[] TexturesEquip = new Texture[] { typeItem[0], typeItem[2], typeItem[1] };
            for (int i = 0; i < 3; i++)
            {
                // The middle slot sits 5 units higher than the outer two.
                Rect rectsArmas = new Rect(inv.x + SizeArma + newScaleGUI * 21 * i, inv.y + (i == 1 ? newScaleGUI * 8 : newScaleGUI * 13), newScaleGUI * 14, newScaleGUI * 14);
                if (GUI.Button(rectsArmas, ""))
                {
                    BagSelection = -4 + i;
                }
                // icons[18] marks the selected slot, icons[7] the others.
                GUI.DrawTexture(rectsArmas, icons[BagSelection + 4 == i ? 18 : 7]);

                if (equip[i].id > 0)
                {
                    ShowIconBag(new Rect(rectsArmas.x + newScaleGUI, rectsArmas.y + newScaleGUI, rectsArmas.width - newScaleGUI * 2, rectsArmas.height - newScaleGUI * 2), equip[i], newScaleGUI, scaleGUI);
                }
                else
                {
                    // An empty slot shows only the type icon of what it accepts.
                    ShowIconBagType(new Rect(rectsArmas.x + newScaleGUI, rectsArmas.y + newScaleGUI, rectsArmas.width - newScaleGUI * 2, rectsArmas.height - newScaleGUI * 2), TexturesEquip[i], 15, newScaleGUI * 2);
                }
            }


            // Artefact row uses 16-unit spacing: (70 - (32 + 14)) / 2 = 12 units of margin.
            SizeArma = (inv.width - (newScaleGUI * 16 * 2 + newScaleGUI * 14)) / 2;
            for (int i = 0; i < 3; i++)
            {
                // The vertical position here mixes layout units with fixed pixel offsets, so this
                // row does not scale with the others.
                Rect rectsArtefatos = new Rect(inv.x + SizeArma + newScaleGUI * 16 * i, inv.y + inv.height - 93 - 20, newScaleGUI * 14, newScaleGUI * 14);
                // Artefact slot i maps to BagSelection -7 + i, keeping it apart from the bag
                // indices and the -4 to -2 equipment codes.
                if (GUI.Button(rectsArtefatos, "")) BagSelection = -7 + i;
                GUI.DrawTexture(rectsArtefatos, icons[BagSelection + 7 == i ? 18 : 7]);
                if (PC.artefato[i].id > 0)
                {
                    ShowIconBag(new Rect(rectsArtefatos.x + newScaleGUI, rectsArtefatos.y + newScaleGUI, rectsArtefatos.width - newScaleGUI * 2, rectsArtefatos.height - newScaleGUI * 2), PC.artefato[i], newScaleGUI, scaleGUI);
                }
                else
                {
                    ShowIconBagType(new Rect(rectsArtefatos.x + newScaleGUI, rectsArtefatos.y + newScaleGUI, rectsArtefatos.width - newScaleGUI * 2, rectsArtefatos.height - newScaleGUI * 2), typeItem[3], 15, newScaleGUI * 2);
                }
            }
            inv.x += inv.width;
            inv.width = newScaleGUI * 55;
            // Spacing of the six category icons above the bag, scaled from the float unit rather
            // than the truncated one.
            int sizeItens = (int)((scaleGUI * 47) / 5);
            for (int ind = 0; ind < 6; ind++)
            {
                // The first category icon is typeItem[5]; the next five are typeItem[0] to
                // typeItem[4].
                GUI.DrawTexture(new Rect(inv.x + sizeItens * ind, inv.y + newScaleGUI * 4, newScaleGUI * 3, newScaleGUI * 3), typeItem[ind == 0 ? 5 : ind - 1]);
            }

            // Cell count is a multiple of 3, at least 15, and leaves at least four empty cells
            // after the items: 11 items give (2 + 3) * 3 = 15, 14 items give (2 + 4) * 3 = 18.
            int getQTD = Mathf.Max((2 + PC.bag.Count / 3) * 3, 15);
            // The scroll content is never shorter than the panel, so a short bag does not scroll.
            scrollInventario = GUI.BeginScrollView(new Rect(inv.x, inv.y + newScaleGUI * 9, inv.width, inv.height - newScaleGUI * 9), scrollInventario, new Rect(0, 0, 0, Mathf.Max(inv.height, newScaleGUI * 17 * (getQTD / 3))));
            for (int ind = 0; ind < getQTD; ind++)
            {
                // Grid of three columns with 16-unit cells on a 17-unit pitch, laid out in
                // scroll-view coordinates.
                Rect BagRect = new Rect(newScaleGUI * 17 * (ind % 3), newScaleGUI * 17 * (ind / 3), newScaleGUI * 16, newScaleGUI * 16);
                if (ind < PC.bag.Count)
                {
                    if (Hud.Button(BagRect, "", Color.white))
                    {
                        BagSelection = ind;
                    }
                    GUI.DrawTexture(BagRect, icons[BagSelection == ind ? 12 : 11]);
                    ShowIconBag(BagRect, PC.bag[ind], newScaleGUI, scaleGUI);
                }
                else
                {
                    // Cells past the last item draw as empty and are not clickable.
                    GUI.DrawTexture(BagRect, icons[8]);
                }
            }
            GUI.EndScrollView();


            if (BagSelection != -1)
            {// Item selecionado
                BancoDados.itens ItemSelectionado = null;
                // These branches cover every value other than -1, so ItemSelectionado is always
                // assigned from a bag, equipment or artefact slot.
                if (BagSelection > -1)
                {
                    ItemSelectionado = PC.bag[BagSelection];
                }
                else if (BagSelection == -2) { ItemSelectionado = PC.arco; }
                else if (BagSelection == -3) { ItemSelectionado = PC.armadura; }
                else if (BagSelection == -4) { ItemSelectionado = PC.arma; }
                else if (BagSelection < -4)
                {
                    Debug.Log("BagSelection:" + BagSelection + " +7=" + (BagSelection + 7));
                    ItemSelectionado = PC.artefato[BagSelection + 7];

                }

                // Selecting an empty equipment or artefact slot clears the selection and ends this
                // pass before anything reads the empty item.
                if (ItemSelectionado.id < 1)
                {
                    BagSelection = -1;
                    return;
                }
                // Name and description come from the shared catalogue entry for this id, while
                // power, rarity and stats come from the instance held by the player.
                BancoDados.itens itemCatalogo = BancoDados.thisComponent.Itens[ItemSelectionado.id];

                // Detail panel sits right of the bag column with a 2-unit gap and is 62 units
                // wide.
                inv.x += inv.width + newScaleGUI * 2;
                inv.width = newScaleGUI * 62;

                //Show do Icon do Item;
                GUI.color = new Color(0, 0, 0, 0.25f);
                Texture getIcone = ItemSelectionado.icon.texture;
                GUI.DrawTexture(new Rect(inv.x + newScaleGUI * 41, inv.y + newScaleGUI * 11, newScaleGUI * 25, newScaleGUI * 25), getIcone, ScaleMode.ScaleToFit);
                GUI.color = Color.white;
                GUI.DrawTexture(new Rect(inv.x + newScaleGUI * 30, inv.y + newScaleGUI * 2, newScaleGUI * 33, newScaleGUI * 33), getIcone, ScaleMode.ScaleToFit);


                int TypeItemSel = (int)ItemSelectionado.TipoItem;
                //Texto
                {
                    //Poder;
                    GUI.skin.label.alignment = TextAnchor.MiddleLeft;
                    GUI.skin.label.fontSize = (int)(scaleGUI * 5);
                    GUI.skin.label.font = fonts[0];
                    GUI.Label(new Rect(inv.x + newScaleGUI, inv.y + newScaleGUI * 8, inv.width, newScaleGUI * 4), ItemSelectionado.Poder.ToString());
                    // Two-digit power pushes the type icon from 4 to 7 units so it does not
                    // overlap the number.
                    GUI.DrawTexture(
                        new Rect(inv.x + (ItemSelectionado.Poder > 9 ? newScaleGUI * 7 : newScaleGUI * 4), inv.y + newScaleGUI * 8, newScaleGUI * 3, newScaleGUI * 4)
                        , typeItem[TypeItemSel], ScaleMode.ScaleToFit);

                    //Bottão Multifuncõa;
                    GUI.skin.label.alignment = TextAnchor.MiddleCenter;
                    GUI.skin.label.fontSize = (int)(scaleGUI * 2.5f);
                    GUI.skin.label.font = fonts[1];
                    // The rarity label is drawn with the button helper, but its result is ignored,
                    // so clicking it does nothing.
                    Hud.Button(new Rect(inv.x + (ItemSelectionado.Poder > 9 ? newScaleGUI * 12 : newScaleGUI * 10), inv.y + newScaleGUI * 8, newScaleGUI * 17, newScaleGUI * 4)
                        , raridade[(int)ItemSelectionado.Raridade].ToUpper(), Color.white, 1);

                    //Nome e Descrição
                    float posTexto = inv.y + newScaleGUI * 12;
                    GUI.skin.label.alignment = TextAnchor.MiddleLeft;
                    // Names over 15 characters get a smaller font and thinner shadow so they fit
                    // the line.
                    GUI.skin.label.fontSize = (int)(scaleGUI * (itemCatalogo.nome.Length > 15 ? 3 : 5));
                    GUI.skin.label.font = fonts[0];
                    Hud.LabelShadown(new Rect(inv.x + newScaleGUI, posTexto, inv.width, newScaleGUI * 9), itemCatalogo.nome, Color.white, scaleGUI * (itemCatalogo.nome.Length > 15 ? 0.2f : 0.4f));

                    posTexto += newScaleGUI * 8;
                    GUI.skin.label.font = fonts[1];
                    GUI.skin.label.fontSize = (int)(scaleGUI * 2.5f);

                    // Only item types 0 and 1 show a damage line, built from ArmaDano as one
                    // number when both ends match, otherwise as "x-y", followed by textos[8] or
                    // textos[9].
                    if (TypeItemSel < 2)
                    {
                        GUI.DrawTexture(new Rect(inv.x + newScaleGUI, posTexto, newScaleGUI * 5, newScaleGUI * 5), icons[9], ScaleMode.ScaleToFit);
                        GUI.DrawTexture(new Rect(inv.x + newScaleGUI, posTexto + newScaleGUI, newScaleGUI * 5, newScaleGUI * 3), typeItem[TypeItemSel], ScaleMode.ScaleToFit);
                        GUI.skin.label.alignment = TextAnchor.MiddleLeft;
                        GUI.Label(new Rect(inv.x + newScaleGUI * 7, posTexto, inv.width, newScaleGUI * 5), (ItemSelectionado.armaStatus.ArmaDano.x == ItemSelectionado.armaStatus.ArmaDano.y ? ItemSelectionado.armaStatus.ArmaDano.y + "" : ItemSelectionado.armaStatus.ArmaDano.x + "-" + ItemSelectionado.armaStatus.ArmaDano.y) + " " + textos[8 + TypeItemSel]);
                        // Moves the description down only when the damage line took space.
                        posTexto += newScaleGUI * 7;
                    }
                    GUI.skin.label.alignment = TextAnchor.UpperLeft;
                    Hud.LabelShadown(new Rect(inv.x + newScaleGUI, posTexto, inv.width - newScaleGUI, newScaleGUI * 8), itemCatalogo.descricao, Color.white, scaleGUI * 0.15f);

                }

                // Atualizar
                float mainPosSize = inv.x + inv.width / 2 + newScaleGUI * 21 - newScaleGUI * 9;
                GUI.skin.label.alignment = TextAnchor.MiddleCenter;
                GUI.skin.label.fontSize = (int)(scaleGUI * 2);

                // Artefacts get no equip or unequip button here.
                if (ItemSelectionado.TipoItem != BancoDados.itens.typeItem.Artefato)
                {
                    // A negative selection means an equipped slot, so the button reads textos[6]
                    // and unequips; a bag index reads textos[7] and equips.
                    if (Hud.Button(new Rect(inv.x, inv.y + inv.height - newScaleGUI * 43, newScaleGUI * 18, newScaleGUI * 5), BagSelection < -1 ? textos[6].ToUpper() : textos[7].ToUpper(), Color.white, 3))
                    {
                        if (BagSelection < -1)
                        {
                            PC.desequipar(BagSelection);
                        }
                        else
                        {
                            PC.equipar(BagSelection);
                        }
                        // Clearing and returning keeps this pass from reading a slot whose
                        // contents the call just changed.
                        BagSelection = -1;
                        return;
                    }
                }

                if (Hud.Button(new Rect(mainPosSize, inv.y + inv.height - newScaleGUI * 43, newScaleGUI * 18, newScaleGUI * 5), textos[4].ToUpper(), Color.white, 3))
                {
                    // BagSelection is passed as is, so it may be a bag index or one of the
                    // negative slot codes.
                    PC.venderItem(BagSelection);
                    BagSelection = -1;
                    return;
                }


                if (TypeItemSel < 2)
                {


                    // Third bar is ammo pack size for type 1 and area for other weapons.
                    string[] textoBar = new string[] { textos[0], textos[1], TypeItemSel == 1 ? textos[2] : textos[3] };
                    float maxVelocidade = 0.6f;
                    // Speed is inverted so a smaller ArmaSpeed fills more: 0.2 gives 0.4 of 0.6.
                    float[] sizeStatus = new float[] { ItemSelectionado.armaStatus.ArmaPower, maxVelocidade - ItemSelectionado.armaStatus.ArmaSpeed, TypeItemSel == 1 ? ItemSelectionado.arcoStatus.MunicaoPack : ItemSelectionado.armaStatus.ArmaArea };
                    // Bar maxima: power out of 60, inverted speed out of 0.6, ammo pack out of 100
                    // or area out of 13.
                    float[] maxSizeStatus = new float[] { 60, maxVelocidade, TypeItemSel == 1 ? 100 : 13 };
                    GUI.skin.label.alignment = TextAnchor.UpperLeft;
                    GUI.skin.label.fontSize = (int)(scaleGUI * 2.5f);
                    mainPosSize -= newScaleGUI * 21 * 2;
                    for (int ind = 0; ind < 3; ind++)
                    {
                        GUI.Label(new Rect(mainPosSize + newScaleGUI * 21 * ind, inv.y + inv.height - newScaleGUI * 36, newScaleGUI * 18, newScaleGUI * 4), textoBar[ind]);
                        Hud.HorizontalSlider(new Rect(mainPosSize + newScaleGUI * 21 * ind, inv.y + inv.height - newScaleGUI * 36 + newScaleGUI * 3, newScaleGUI * 18, newScaleGUI * 4), sizeStatus[ind], maxSizeStatus[ind], icons[5]);
                    }
                }
                else
                {
                    // Keeps mainPosSize on the first column when no stat bars are drawn, so the
                    // enchantment block below lines up either way.
                    mainPosSize -= newScaleGUI * 21 * 2;
                }

                // Item types below 3 show the enchantment block: a backdrop, the textos[5] title
                // and three slot images, with no buttons.
                if (TypeItemSel < 3)
                {
                    GUI.DrawTexture(new Rect(mainPosSize, inv.y + inv.height - newScaleGUI * 32, newScaleGUI * 18 + newScaleGUI * 21 * 2, newScaleGUI * 39), icons[20], ScaleMode.ScaleToFit);

                    GUI.skin.label.fontSize = (int)(scaleGUI * 2.6f);
                    GUI.skin.label.alignment = TextAnchor.UpperCenter;
                    GUI.Label(new Rect(inv.x, inv.y + inv.height - newScaleGUI * 27, inv.width, newScaleGUI * 6), textos[5]);
                    GUI.skin.label.fontSize = (int)(scaleGUI * 2.0f);

                    for (int ind = 0; ind < 3; ind++)
                    {
                        GUI.color = new Color(0, 0, 0, 0.5f);
                        GUI.DrawTexture(new Rect(mainPosSize + newScaleGUI * 21 * ind, inv.y + inv.height - newScaleGUI * 20, newScaleGUI * 18, newScaleGUI * 14), icons[6], ScaleMode.ScaleToFit);
                        GUI.color = Color.white;
                        GUI.DrawTexture(new Rect(mainPosSize + newScaleGUI * 21 * ind, inv.y + inv.height - newScaleGUI * 21, newScaleGUI * 18, newScaleGUI * 14), icons[6], ScaleMode.ScaleToFit);

                    }
                }
            }
        }
    }



    void ShowIconBag(Rect newPos, BancoDados.itens atualItem, float scaleGUI, float scaleFont)
    {
        // scaleGUI here is the truncated layout unit and scaleFont the float unit from OnGUI, and
        // the font size set here persists for later labels.
        GUI.skin.label.fontSize = (int)(scaleFont * 3);
        GUI.DrawTexture(newPos, atualItem.icon.texture, ScaleMode.ScaleToFit);
        // The enchantment badge uses fixed pixel sizes and offsets, so it does not scale with the
        // layout unit.
        if (atualItem.pointEncantamento > 0)
        {
            GUI.color = ColorEncantamento;
            GUI.DrawTexture(new Rect(newPos.x + 5, newPos.y + 5, 20, 20), typeItem[4], ScaleMode.ScaleToFit);
            GUI.color = Color.white;
            GUI.skin.label.alignment = TextAnchor.MiddleLeft;
            GUI.Label(new Rect(newPos.x + 30, newPos.y + 5, 40, 20), atualItem.pointEncantamento + "");
        }
        GUI.skin.label.alignment = TextAnchor.LowerRight;
        // Power is printed in the bottom-right corner, inset by one unit.
        GUI.Label(new Rect(newPos.x, newPos.y, newPos.width - scaleGUI * 1, newPos.height - scaleGUI * 1), atualItem.Poder + "");
        // The type icon sits left of the power number, shifted further when the power has two
        // digits.
        ShowIconBagType(newPos, typeItem[(int)atualItem.TipoItem], scaleGUI * 2.0f, scaleGUI * 2.0f, atualItem.Poder > 9 ? scaleGUI * 2.5f : scaleGUI);
    }
    void ShowIconBagType(Rect newPos, Texture icon, float size, float border, float extraBack = 0)
    {
        // Places a size-by-size icon in the bottom-right corner of newPos, inset by border, and
        // shifted left by extraBack.
        GUI.DrawTexture(new Rect(newPos.x + newPos.width - extraBack - size - border, newPos.y + newPos.height - size - border, size, size), icon, ScaleMode.ScaleToFit);
    }


    void OnDestroy()
    {
        // Removes the InputController from this object when the HUD itself is destroyed.
        Destroy(GetComponent<InputController>());
    }
}
