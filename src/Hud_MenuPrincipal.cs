/*
 * Drives the main menu: a tab index (Aba) decides which IMGUI screen OnGUI draws and which EixoPos
 * anchor the main camera eases toward in Update. The title tab (0) waits for a click to reach the
 * hub (1). The hub shows the saved level, power and money, a name panel, option buttons and a play
 * button, and can open the skin and name editor (3). Tab -1 hides this menu and hands control to
 * Hud_Menu through SetAba. Skin choice and name are written to PlayerPrefs under keys prefixed
 * with the selected player slot, and a static toast set by ShowError is drawn over any visible
 * tab.
 */
using System.Collections.Generic;
using UnityEngine;

public class Hud_MenuPrincipal : MonoBehaviour
{
    public GameObject Player;
    public Texture[] icons;
    public Texture[] Template;
    /// <summary>
    /// Current tab: 0 title, 1 hub, 3 skin editor, -1 hidden.
    /// </summary>
    int Aba;

    [Header("Camera")]
    GameObject cam;
    /// <summary>
    /// Camera anchors indexed by Aba, so this array must reach index 3; Start snaps the camera to
    /// the current anchor before any easing.
    /// </summary>
    public GameObject[] EixoPos;
    public float speedCam;

    BancoDados.Skin[] skinIcon;
    /// <summary>
    /// When customSkin is set, the editor grid shows it in the first cell as skin id 0, and
    /// customSkinType picks its badge from iconFontSkin.
    /// </summary>
    public static int customSkinType = 0;
    public static Texture2D customSkin = null;
    public Texture[] iconFontSkin;

    GUISkin skinGUI;
    Font[] fonts;

    /// <summary>
    /// Slot number used in every PlayerPrefs key here; nothing in this class changes it from 0.
    /// </summary>
    int PlayerSelection = 0;

    /// <summary>
    /// Level, power and money, in the order the hub draws them beside icons[0], icons[1] and
    /// icons[2].
    /// </summary>
    int[] dadosPlayer;

    List<BancoDados.Skin> skinOrder;
    /// <summary>
    /// OnGUI reads indices 0 to 6, so a replacement from UpdateLinguage needs at least seven
    /// entries; of Opcoes only indices 1 and 2 are read.
    /// </summary>
    string[] Textos = { "Pressione na tela", "Alternar Herói", "Offline", "Alterar", "Jogar", "Concluído", "Aplicar nome" };
    string[] Opcoes = { "Acessibilidade", "Configurações", "Sair" };
    private void Awake()
    {
        cam = Camera.main.gameObject;
        Aba = 0;
    }
    private void Start()
    {
        skinGUI = Hud.thisComponent.skinGUI;

        skinIcon = BancoDados.thisComponent.skin;
        fonts = Hud.thisComponent.fonts;
        Player.GetComponent<CustomPlayer>().LoadPlayer(0);

        cam.transform.position = EixoPos[Aba].transform.position;
        cam.transform.rotation = EixoPos[Aba].transform.rotation;
        dadosPlayer = new int[]
        {
            PlayerPrefs.GetInt("Player"+PlayerSelection+"_Nivel"),
            PlayerPrefs.GetInt("Player"+PlayerSelection+"_Poder"),
            PlayerPrefs.GetInt("Player"+PlayerSelection+"_Dinheiro")
        };
        // Level and power are floored at 1, so an empty save shows 1, while money may stay 0.
        dadosPlayer[0] = Mathf.Max(dadosPlayer[0], 1);
        dadosPlayer[1] = Mathf.Max(dadosPlayer[1], 1);
        refleshOrderSkin();
    }
    /// <summary>
    /// Builds the list the skin grid walks: type 0 takes every skin sorted by Grupo (List.Sort is
    /// not stable, so skins in the same group may change order); any other type keeps skinIcon[0]
    /// first, then only skins whose Grupo cast to int equals type, so a type with no matches leaves
    /// a single entry.
    /// </summary>
    public void refleshOrderSkin(int type = 0)
    {
        skinOrder = new List<BancoDados.Skin>();
        if (type == 0)
        {
            for (int a = 0; a < skinIcon.Length; a++)
            {
                skinOrder.Add(skinIcon[a]);
            }
            skinOrder.Sort(delegate (BancoDados.Skin p1, BancoDados.Skin p2) { return p1.Grupo.CompareTo(p2.Grupo); });
        }
        else
        {
            skinOrder.Add(skinIcon[0]);
            for (int a = 1; a < skinIcon.Length; a++)
            {
                if ((int)skinIcon[a].Grupo == type)
                {
                    skinOrder.Add(skinIcon[a]);
                }
            }
        }
    }

    float alpha;
    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Space))
        {
            // Cycles 0 → 1 → 0.5 → 0; any value other than 1 or 0.5 goes to 1.
            alpha = alpha == 1 ? 0.5f : alpha == 0.5f ? 0 : 1;
        }
        if (Aba == 0 && Input.GetKeyDown(KeyCode.Mouse0))
        {
            Aba = 1;
        }
        if (Aba > -1)
        {
            // Each frame covers deltaTime*speedCam of the remaining distance, so the camera slows
            // as it nears the anchor; with speedCam 2 at 60 fps that is about 3.3% per frame.
            // While hidden (-1) the camera stays where it was.
            cam.transform.position = Vector3.Lerp(cam.transform.position, EixoPos[Aba].transform.position, Time.deltaTime * speedCam);
            cam.transform.rotation = Quaternion.Lerp(cam.transform.rotation, EixoPos[Aba].transform.rotation, Time.deltaTime * speedCam);
        }
    }
    public void SetAba(int newAba)
    {
        Aba = newAba;
        // Hud_Menu is activated only for -1 and deactivated for every other tab.
        GetComponent<Hud_Menu>().Ativar(Aba == -1);
    }

    string tempName;
    private void OnGUI()
    {
        if (Aba > -1)
        {
            // Integer division, so the unit is whole: a 1080 px tall screen gives scaleGUI = sx = 10.
            float scaleGUI = Screen.height / 100;
            int sx = (int)scaleGUI;
            GUI.skin = skinGUI;
            GUI.skin.label.alignment = TextAnchor.UpperLeft;

            string nome = Player.GetComponent<CustomPlayer>().playerName;

            GUI.skin.label.fontSize = (int)(3 * scaleGUI);
            GUI.Label(new Rect(sx, 0, Screen.width - sx, sx * 10), "Minecraft Dungeons Mobile - V" + BancoDados.GameVersion);

            if (Aba == 0)
            {
                GUI.skin.label.alignment = TextAnchor.MiddleCenter;
                GUI.skin.label.fontSize = (int)(6 * scaleGUI);
                GUI.skin.label.font = fonts[0];
                Hud.LabelShadown(new Rect(0, Screen.height - 20 * sx, Screen.width, sx * 10), Textos[0].ToUpper(), Color.white, 1f);
                GUI.DrawTexture(new Rect(5 * sx, 5 * sx, 63 * sx, 18 * sx), icons[4], ScaleMode.ScaleToFit);
            }
            else if (Aba == 1)
            {
                // Stat rows are 7 sx tall and start right of the screen centre; each row draws
                // icons[a] and then the matching dadosPlayer value one sx past it.
                float tamLinha = 7 * sx;
                Vector2 initPos = new Vector2(Screen.width / 2 + 13 * sx, Screen.height / 2 - 16 * sx);
                GUI.skin.label.alignment = TextAnchor.MiddleLeft;
                GUI.skin.label.fontSize = (int)(6 * scaleGUI);
                GUI.skin.label.font = fonts[0];
                for (int a = 0; a < 3; a++)
                {
                    GUI.DrawTexture(new Rect(initPos.x, initPos.y + tamLinha * a + sx / 2, tamLinha, tamLinha - sx), icons[a], ScaleMode.ScaleToFit);
                    Hud.LabelShadown(new Rect(initPos.x + tamLinha + sx, initPos.y + tamLinha * a, tamLinha, tamLinha), dadosPlayer[a] + "", Color.white, 1);
                }
                GUI.skin.label.fontSize = (int)(4 * scaleGUI);
                GUI.skin.label.alignment = TextAnchor.MiddleCenter;
                // NV is drawn over the first (level) icon, shifted half a unit.
                Hud.LabelShadown(new Rect(initPos.x + sx / 2, initPos.y, tamLinha, tamLinha), "NV", Color.white, 1);
                //nome player
                Vector2 size = new Vector2(40 * sx, 16 * sx);
                initPos = new Vector2(Screen.width / 2 - size.x / 2, Screen.height / 2 + 9 * sx);
                GUI.color = Color.black;
                GUI.Box(new Rect(initPos.x, initPos.y, size.x, size.y), "");
                GUI.color = Color.white;
                //nome
                GUI.skin.label.fontSize = (int)(3 * scaleGUI);
                GUI.skin.label.font = fonts[1];
                GUI.Label(new Rect(initPos.x, initPos.y, size.x, sx * 6), nome);

                GUI.skin.label.fontSize = (int)(4 * scaleGUI);
                GUI.skin.label.font = fonts[0];
                if (Hud.Button(new Rect(initPos.x + sx, initPos.y + 6 * sx, size.x - sx * 2, size.y - sx * 9), Textos[1].ToUpper(), Color.white, 3, false, 1f))
                {
                    // Seeds the editor's text field with the current name before switching, so tab
                    // 3 opens with it.
                    tempName = nome;
                    SetAba(3);
                }
                //Opções
                float[] tamOpt = new float[]
                {
                    28*sx,
                    28*sx,
                    14*sx,
                };
                initPos = new Vector2(Screen.width - 5 * sx, Screen.height - 11 * sx);
                GUI.skin.label.fontSize = (int)(3 * scaleGUI);
                GUI.skin.label.font = fonts[1];
                // Lays buttons from the right edge leftward for a = 2 then a = 1, each followed by
                // a 3 sx gap; with sx 10 on a 1920 px wide screen, button 2 spans 1730–1870 and
                // button 1 spans 1420–1700. Opcoes[0] is not drawn by this loop.
                for (int a = 2; a > 0; a--)
                {
                    initPos.x -= tamOpt[a];
                    if (Hud.Button(new Rect(initPos.x, initPos.y, tamOpt[a], 6 * sx), Opcoes[a], Color.white, 2, false, 1f) && a != 0)
                    {
                        // Button 1 hides this menu through SetAba(-1); button 2 quits the
                        // application.
                        if (a == 1)
                        {
                            SetAba(-1);
                        }
                        else
                        {
                            //Sair
                            Application.Quit();
                        }
                    }
                    initPos.x -= 3 * sx;
                }
                initPos = new Vector2(5 * sx, Screen.height - 24 * sx);
                // A blank button serves as the backdrop and its click result is ignored; two
                // labels split it into halves, with a green divider from icons[3] drawn at the
                // middle.
                Hud.Button(new Rect(initPos.x, initPos.y, 42 * sx, 7 * sx), "", Color.white, 1, false, 1f);
                GUI.skin.label.font = fonts[1];
                GUI.Label(new Rect(initPos.x, initPos.y, 21 * sx, 7 * sx), Textos[2].ToUpper());
                GUI.Label(new Rect(initPos.x + 21 * sx, initPos.y, 21 * sx, 7 * sx), Textos[3].ToUpper());
                GUI.color = new Color32(93, 203, 118, 255);
                GUI.DrawTexture(new Rect(initPos.x + 21 * sx - sx / 2, initPos.y + sx * 1.5f, sx, 4 * sx), icons[3]);
                GUI.color = Color.white;
                //Botão
                initPos.y += 7 * sx;
                GUI.skin.label.font = fonts[0];
                GUI.skin.label.fontSize = (int)(5 * scaleGUI);
                if (Hud.Button(new Rect(initPos.x, initPos.y, 42 * sx, 12 * sx), Textos[4].ToUpper(), Color.white, 0, true, 3f))
                {
                    LoadingScreenControl.Load(1, "Acampamento");
                }
                GUI.color = Color.white;
            }
            else if (Aba == 3)
            {
                GUI.skin.label.fontSize = (int)(5 * scaleGUI);
                GUI.skin.label.font = fonts[0];

                // The panel is 93 sx wide and sits 13 sx from the right edge, which leaves room
                // for the 10 sx close button beside it.
                float sideHud = 93 * sx;
                Vector2 initPos = new Vector2((Screen.width - 13 * sx) - sideHud, 5 * sx);
                GUI.color = Color.black;
                GUI.Box(new Rect(initPos.x, initPos.y, sideHud, Screen.height - 10 * sx), "");
                GUI.color = Color.white;

                GUI.color = Color.black;
                GUI.skin.label.alignment = TextAnchor.MiddleCenter;
                GUI.Box(new Rect(Screen.width - 13 * sx, initPos.y, 10 * sx, 10 * sx), "");
                GUI.color = Color.white;
                if (Hud.Button(new Rect(Screen.width - 13 * sx, initPos.y, 10 * sx, 10 * sx), "X", Color.white, 3, false, 1f))
                {
                    SetAba(1);
                }

                // This offset is 30 pixels and is not scaled by sx.
                initPos += Vector2.one * 30;

                Vector2 sizeBtn = new Vector2(18 * sx, 22 * sx);
                int skinUse = Player.GetComponent<CustomPlayer>().SkinId;
                int count = skinOrder.Count;
                // Content height fits 1 + count/4 rows of four cells; with sx 10 and 10 skins that
                // is 40 + 240 × 3 = 760 px.
                scrollSkin = GUI.BeginScrollView(new Rect(initPos.x, initPos.y - sx * 2, sideHud - sx * 8, Screen.height - 15 * sx), scrollSkin, new Rect(0, 0, 0, sx * 4 + ((sizeBtn.y + sx * 2) * (1 + count / 4))));

                // The custom skin takes cell 0 and selects id 0; the loop below then starts at 1,
                // so skinOrder[0] gets no cell while a custom skin exists.
                if (customSkin != null)
                {
                    int customNumber = 0;

                    Rect buttonPos = new Rect((sizeBtn.x + sx * 2) * (customNumber % 4), sx * 2 + (sizeBtn.y + sx * 2) * (customNumber / 4), sizeBtn.x, sizeBtn.y);

                    // Style 0 marks the skin in use and style 1 the others; a click applies the
                    // skin and saves it for the slot.
                    if (Hud.Button(buttonPos, "", Color.white, skinUse == customNumber ? 0 : 1))
                    {
                        Player.GetComponent<CustomPlayer>().newSkin(customNumber);
                        PlayerPrefs.SetInt("Player" + PlayerSelection + "_Skin", customNumber);
                    }
                    GUI.DrawTexture(new Rect(buttonPos.x, buttonPos.y + sx * 2, buttonPos.width, buttonPos.height - sx * 4), customSkin, ScaleMode.ScaleToFit);
                    GUI.DrawTexture(new Rect(buttonPos.x + buttonPos.width - sx * 6, buttonPos.y + sx * 2, 4 * sx, 4 * sx), iconFontSkin[customSkinType], ScaleMode.ScaleToFit);
                }

                for (int a = customSkin == null ? 0 : 1; a < count; a++)
                {
                    // Cells sit four to a row with a 2 sx gap, so index 5 lands in column 1 of row
                    // 1.
                    Rect buttonPos = new Rect((sizeBtn.x + sx * 2) * (a % 4), sx * 2 + (sizeBtn.y + sx * 2) * (a / 4), sizeBtn.x, sizeBtn.y);

                    if (Hud.Button(buttonPos, "", Color.white, skinUse == skinOrder[a].id ? 0 : 1))
                    {
                        Player.GetComponent<CustomPlayer>().newSkin(skinOrder[a].id);
                        PlayerPrefs.SetInt("Player" + PlayerSelection + "_Skin", skinOrder[a].id);
                    }
                    GUI.DrawTexture(new Rect(buttonPos.x, buttonPos.y + sx * 2, buttonPos.width, buttonPos.height - sx * 4), skinOrder[a].Icon, ScaleMode.ScaleToFit);
                }
                GUI.EndScrollView();

                sizeBtn = new Vector2(30 * sx, 10 * sx);
                GUI.skin.label.alignment = TextAnchor.MiddleCenter;
                // Centred in the area left of the panel; it returns to the hub and leaves tempName
                // as it is.
                if (Hud.Button(new Rect((Screen.width - sx * 13 - sideHud) / 2 - sizeBtn.x / 2, Screen.height - sx * 5 - sizeBtn.y, sizeBtn.x, sizeBtn.y), Textos[5].ToUpper(), Color.white))
                {
                    SetAba(1);
                }
                sizeBtn = new Vector2(30 * sx, 6 * sx);
                //nome
                Rect nm = new Rect((Screen.width - sx * 13 - sideHud) / 2 - sizeBtn.x / 2, 5 * sx, sizeBtn.x, sizeBtn.y);
                GUI.color = Color.black;
                GUI.Box(nm, "");
                GUI.color = Color.white;
                GUI.skin.textField.fontSize = (int)(3 * scaleGUI);
                tempName = GUI.TextField(nm, tempName);

                GUI.skin.label.fontSize = (int)(3 * scaleGUI);
                GUI.skin.label.font = fonts[1];
                // Apply appears only when the edited text differs from the current name; it saves
                // the name for the slot and applies it to the player.
                if (tempName != nome && Hud.Button(new Rect(nm.x, nm.y + nm.height, nm.width, nm.height), Textos[6], Color.white))
                {
                    PlayerPrefs.SetString("Player" + PlayerSelection + "_Name", tempName);
                    Player.GetComponent<CustomPlayer>().setName(tempName);
                }
            }
            // The toast is static and survives tab changes, but it is drawn, and its timer runs,
            // only while the menu is visible.
            if (ShowErrorText != null)
            {
                GUI.skin.label.font = fonts[1];
                // The toast sits 100 sx from the right edge while the time is 1 or more, then
                // slides right during the last second; at 0.5 with sx 10 it is 500 px from the
                // edge.
                Rect PosError = new Rect(Screen.width - sx * 100 * Mathf.Clamp(ShowErrorTime, 0f, 1f), sx * 5, sx * 95, sx * 10);
                GUI.color = Color.black;
                GUI.Box(PosError, "");
                GUI.color = Color.white;
                GUI.skin.label.fontSize = (int)(3 * scaleGUI);
                GUI.skin.label.alignment = TextAnchor.MiddleLeft;
                GUI.DrawTexture(new Rect(PosError.x, PosError.y, 9 * sx, PosError.height), null, ScaleMode.ScaleToFit);
                GUI.Label(new Rect(PosError.x + 9 * sx, PosError.y, PosError.width - 9 * sx, PosError.height), ShowErrorText);
                // OnGUI runs once per GUI event, so this countdown can tick more than once per
                // frame.
                ShowErrorTime -= Time.deltaTime;
                if (ShowErrorTime < 0)
                {
                    ShowErrorText = null;
                }
            }
        }
    }
    static string ShowErrorText;
    static float ShowErrorTime;
    /// <summary>
    /// Static so any code can raise a message; a new call replaces the current text and resets the
    /// timer to 10.
    /// </summary>
    public static void ShowError(string texto)
    {
        ShowErrorText = texto;
        ShowErrorTime = 10;
    }

    Vector2 scrollSkin;
    /// <summary>
    /// Swaps the menu strings for the current language; OnGUI reads the arrays on every draw, so
    /// the change shows on the next draw.
    /// </summary>
    public void UpdateLinguage()
    {
        Linguagem.idiomas idioma = Linguagem.GetText();
        Textos = idioma.Principal_Textos;
        Opcoes = idioma.Principal_Opcoes;
    }
}
