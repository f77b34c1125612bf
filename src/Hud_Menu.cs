/*
 * Draws a full-screen settings menu with IMGUI while Active is set, scaling every position from
 * one percent of the screen height. The field aba picks the page: 0 is a list of entries leading
 * to the other pages, 1 cycles the language, 2 drags three audio volumes, 3 toggles graphics
 * options, and 4 lists credit links. Each option writes straight into Linguagem, AudioController
 * or Configuration and saves from there. Start borrows the skin and fonts from Hud.thisComponent,
 * so a Hud must already be awake. Closing hands control back through SetAba(0) on a sibling HUD
 * component.
 */
using UnityEngine;
public class Hud_Menu : MonoBehaviour
{
    bool Active;
    public Texture[] icons;
    GUISkin skinGUI;
    Font[] fonts;
    /// <summary>
    /// Index into titles. Each page's back button returns it to 0.
    /// </summary>
    int aba;
    /// <summary>
    /// Built-in strings, used until UpdateLinguage swaps in the Linguagem arrays. The indexes below
    /// expect titles to hold five entries and textos four.
    /// </summary>
    string[] titles = { "Configurações", "Jogo", "Áudio", "Tela/Gráficos", "Créditos" };
    string[] textos = {"Voltar para o Jogo",
                       "Versão" ,
                       "Encerar sessão",
                       "Voltar" };
    string[] textosGame = new string[] { "Linguagem" };
    string[] textosAudio = new string[] { "Principal", "Musica", "Efeitos Sonoros" };
    string[] textosQualidade = new string[] { "Péssimo", "Baixo", "Padrão", "Bom", "Excelente", "Epico" };
    string[] textosGraficos = new string[] { "Qualidade", "Post Processamento", "Oclusão de Ambiente", "Sombras", "Sprites 3D" };
    string[] linguagens = new string[] { "Ingles", "Portugues", "Espanhol" };
    // Start is called before the first frame update
    void Start()
    {
        skinGUI = Hud.thisComponent.skinGUI;
        fonts = Hud.thisComponent.fonts;
    }
    /// <summary>
    /// Resets to the first page on both opening and closing, so the menu always reopens on the
    /// list.
    /// </summary>
    public void Ativar(bool status)
    {
        Active = status;
        aba = 0;
    }
    /// <summary>
    /// Replaces the arrays wholesale; each must keep the length the page code indexes into.
    /// </summary>
    public void UpdateLinguage()
    {
        Linguagem.idiomas read = Linguagem.GetText();
        titles = read.Menu_Title;
        textos = read.Menu_Texto;
        textosGame = read.Menu_TextoGame;
        textosAudio = read.Menu_TextoAudio;
        textosQualidade = read.Menu_TextoQualidade;
        textosGraficos = read.Menu_TextoGraficos;
        linguagens = Linguagem.GetAllLinguage();
    }
    void OnGUI()
    {
        if (Active)
        {
            GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), icons[0]);
            // Screen.height / 100 is integer division, so a 1080 screen gives 10. The title font
            // then becomes 100 and body text 30.
            float multiply = Screen.height / 100;
            int multiplyInt = (int)multiply;
            GUI.skin = skinGUI;
            GUI.skin.label.font = fonts[0];
            GUI.skin.label.alignment = TextAnchor.MiddleLeft;
            GUI.skin.label.fontSize = (int)(3 * multiply);
            // The left inset is 13.5 units, which is 135 pixels at 1080.
            GUI.Label(new Rect(15 * multiplyInt - 1.5f * multiplyInt, 7 * multiplyInt, 102 * multiplyInt, 5 * multiplyInt), textos[1] + ": " + BancoDados.GameVersion);
            GUI.skin.label.fontSize = (int)(10 * multiply);
            Hud.LabelShadown(new Rect(15 * multiplyInt - 1.5f * multiplyInt, 12 * multiplyInt, 102 * multiplyInt, 10 * multiplyInt), titles[aba].ToUpper(), Color.yellow, multiply / 2);
            GUI.skin.label.alignment = TextAnchor.MiddleCenter;
            GUI.skin.label.fontSize = (int)(5 * multiply);
            // The close button is a square 12 units wide, with its left edge 20 units in from the
            // right edge of the screen.
            if (Hud.Button(new Rect(Screen.width - multiplyInt * 20, 6 * multiplyInt, 12 * multiplyInt, 12 * multiplyInt), "X", Color.white, 3))
            {
                CloseMenu();
            }
            GUI.skin.label.alignment = TextAnchor.MiddleLeft;
            GUI.skin.label.fontSize = (int)(3 * multiply);
            GUI.skin.label.font = fonts[1];
            // Rows start 24 units down and are 7 units tall. With ySpace at 8.5 units, this leaves
            // 1.5 units between rows: 70 and 85 pixels at 1080.
            Rect Rect = new Rect(13 * multiplyInt, 24 * multiplyInt, 102 * multiplyInt, 7 * multiplyInt);
            int ySpace = (int)(8.5f * multiplyInt), marginSpace = multiplyInt * 2;
            if (aba == 0)
            {
                if (createButton(Rect, textos[0], marginSpace))
                {
                    CloseMenu();
                }
                Rect.y += ySpace;
                if (createButton(Rect, titles[1], marginSpace))
                {
                    aba = 1;
                }
                Rect.y += ySpace;
                if (createButton(Rect, titles[2], marginSpace))
                {
                    aba = 2;
                }
                Rect.y += ySpace;
                if (createButton(Rect, titles[3], marginSpace))
                {
                    aba = 3;
                }
                Rect.y += ySpace;
                if (createButton(Rect, titles[4], marginSpace))
                {
                    aba = 4;
                }
                Rect.y += ySpace;
                if (createButton(Rect, textos[2], marginSpace))
                {
                    // Loads through LoadingScreenControl with index 0 and an empty string.
                    LoadingScreenControl.Load(0, "");
                }
                Rect.y += ySpace;
            }
            else if (aba == 1)
            {
                if (createrTriggerInt(Rect, textosGame[0], marginSpace, Linguagem.atualLinguagem, linguagens, linguagens.Length))
                {
                    // Steps to the next language and wraps, so with three languages, index 2 goes
                    // to 0.
                    Linguagem.setIdioma((Linguagem.atualLinguagem + 1) % linguagens.Length);
                }
                Rect.y += ySpace;
            }
            else if (aba == 2)
            {

                // With the button up, the position is zero, which fails the strict row test in
                // createrHorizontalBar, so volumes only change while dragging.
                Vector2 MousePos = Input.GetKey(KeyCode.Mouse0) ? new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y) : Vector2.zero;
                AudioController.Principal = createrHorizontalBar(Rect, textosAudio[0], marginSpace, AudioController.Principal, MousePos);
                Rect.y += ySpace;
                AudioController.Musica = createrHorizontalBar(Rect, textosAudio[1], marginSpace, AudioController.Musica, MousePos);
                Rect.y += ySpace;
                AudioController.Sons = createrHorizontalBar(Rect, textosAudio[2], marginSpace, AudioController.Sons, MousePos);
                Rect.y += ySpace;

                // Saves only on the frame the button is released, not on every drag frame.
                if (Input.GetKeyUp(KeyCode.Mouse0))
                    AudioController.SaveVolume(true);
            }
            else if (aba == 3)
            {
                // The first page has five options. The knob spreads across them as Grafico / 4.
                if (createrTriggerInt(Rect, textosGraficos[0], marginSpace, Configuration.Grafico, textosQualidade, 5))
                {
                    // Wraps at the slider's 5 options.
                    Configuration.Grafico = (Configuration.Grafico + 1) % 5;
                    Configuration.SaveConfig(true);
                }
                Rect.y += ySpace;
                if (createrTrigger(Rect, textosGraficos[1], marginSpace, Configuration.PosProcessamento))
                {
                    Configuration.PosProcessamento = !Configuration.PosProcessamento;
                    Configuration.SaveConfig(true);
                }
                Rect.y += ySpace;
                if (createrTrigger(Rect, textosGraficos[2], marginSpace, Configuration.OcusionAmbiente))
                {
                    Configuration.OcusionAmbiente = !Configuration.OcusionAmbiente;
                    Configuration.SaveConfig(true);
                }
                Rect.y += ySpace;
                // Shadown is stored as 1 or 0 and shown as on when it equals 1.
                if (createrTrigger(Rect, textosGraficos[3], marginSpace, Configuration.Shadown == 1))
                {
                    Configuration.Shadown = Configuration.Shadown == 1 ? 0 : 1;
                    Configuration.SaveConfig(true);
                }
                Rect.y += ySpace;
                if (createrTrigger(Rect, textosGraficos[4], marginSpace, Configuration.Detain))
                {
                    Configuration.Detain = !Configuration.Detain;
                    // This toggle saves with false, unlike the others on this page.
                    Configuration.SaveConfig(false);
                }
                Rect.y += ySpace;
            }
            else if (aba == 4)
            {
                // Each credit row opens its link with Application.OpenURL when clicked.
                if (createButtonIcon(Rect, "Paulo Exemplo - Programador.", marginSpace, icons[2]))
                {
                    Application.OpenURL("https://videos.example/c/paulo-exemplo");
                }
                Rect.y += ySpace;
                if (createButtonIcon(Rect, "Ana Exemplo - Administrador do Discord.", marginSpace, icons[2]))
                {
                    Application.OpenURL("https://videos.example/channel/ana-exemplo");
                }
                Rect.y += ySpace;
                if (createButtonIcon(Rect, "Bruno Exemplo - Texture Packer.", marginSpace, icons[3]))
                {
                    Application.OpenURL("https://social.example/bruno_exemplo");
                }
                Rect.y += ySpace;
                if (createButtonIcon(Rect, "Carla Exemplo - Parceiros.", marginSpace, icons[2]))
                {
                    Application.OpenURL("https://videos.example/channel/carla-exemplo");
                }
                Rect.y += ySpace;
                if (createButtonIcon(Rect, "Diego Exemplo - Parceiros.", marginSpace, icons[2]))
                {
                    Application.OpenURL("https://videos.example/channel/diego-exemplo");
                }
                Rect.y += ySpace;
                if (createButtonIcon(Rect, "A toda comunidade que participou e ajudou no discord.", marginSpace, icons[1]))
                {
                    Application.OpenURL("https://chat.example/comunidade");
                }
                Rect.y += ySpace;
            }
            if (aba > 0)
            {
                // Leaves one empty row before the back button.
                Rect.y += ySpace;
                if (createButton(Rect, textos[3], marginSpace))
                {
                    aba = 0;
                }
            }
        }
    }
    /// <summary>
    /// Prefers a Hud_Character on the same GameObject and falls back to Hud_MenuPrincipal. Both are
    /// told to go to page 0.
    /// </summary>
    void CloseMenu()
    {
        if (GetComponent<Hud_Character>())
        {
            GetComponent<Hud_Character>().SetAba(0);
        }
        else
        {
            GetComponent<Hud_MenuPrincipal>().SetAba(0);
        }
    }
    bool createButton(Rect interfacePos, string text, int margem)
    {
        // Draws an empty button with pack 3, then draws the text as a separate label shifted right
        // by margem. The result is left-aligned text over a clickable row.
        bool btn = Hud.Button(interfacePos, "", Color.white, 3);
        GUI.Label(new Rect(interfacePos.x + margem, interfacePos.y, interfacePos.width, interfacePos.height), text);
        return btn;
    }
    bool createButtonIcon(Rect interfacePos, string text, int margem, Texture icon)
    {
        // The text is pushed past the square icon, which sits margem in from the left and is
        // raised by half a margin.
        bool btn = createButton(interfacePos, text, margem * 2 + (int)interfacePos.height);
        GUI.DrawTexture(new Rect(interfacePos.x + margem, interfacePos.y - margem / 2, interfacePos.height, interfacePos.height), icon, ScaleMode.ScaleToFit);
        return btn;
    }
    bool createrTrigger(Rect interfacePos, string text, int margem, bool status)
    {
        bool btn = createButton(interfacePos, text, margem);
        // The switch track starts 2.5 row heights from the right edge and is 2 heights wide. The
        // knob is a square 0.8 of the row height. It sits at the left when off and at the right
        // end when on: at a row height of 70, that is 56 pixels wide and offset by 84.
        Rect rect = new Rect(interfacePos.x + interfacePos.width - interfacePos.height * 2.5f, interfacePos.y, interfacePos.height * 2.0f, interfacePos.height);
        Hud.Box(new Rect(rect.x, rect.y + rect.height / 3, rect.width, rect.height / 3), 1);
        float marginCursor = rect.height * 0.1f;
        GUI.DrawTexture(new Rect(rect.x + (status ? (rect.width - (rect.height - marginCursor * 2)) : 0),
            rect.y + marginCursor,
            rect.height - marginCursor * 2,
            rect.height - marginCursor * 2), icons[status ? 5 : 4]);
        // Puts the shared box style back to pack 0 after the pack 1 track.
        Hud.RestoreBox();
        return btn;
    }
    bool createrTriggerInt(Rect interfacePos, string text, int margem, float status, string[] textos, int maxOptions)
    {
        bool btn = createButton(interfacePos, text, margem);
        Rect rect = new Rect(interfacePos.x + interfacePos.width - interfacePos.height * 5.5f, interfacePos.y, interfacePos.height * 5.0f, interfacePos.height);
        Hud.Box(new Rect(rect.x, rect.y + rect.height / 3, rect.width, rect.height / 3), 1);
        float marginCursor = rect.height * 0.1f;
        // The knob travels status / (maxOptions - 1) of the free width. For Grafico 2 of 5 at a
        // row height of 70, that is 0.5 of (350 - 56), so it moves 147 pixels. status must also be
        // a valid index into textos, which the option label reads.
        GUI.DrawTexture(new Rect(rect.x + ((rect.width - (rect.height - marginCursor * 2)) * (status / (maxOptions - 1))),
            rect.y + marginCursor,
            rect.height - marginCursor * 2,
            rect.height - marginCursor * 2), icons[6]);
        Hud.RestoreBox();
        // The option name is drawn outside the row, one row height past its right end.
        GUI.Label(new Rect(interfacePos.x + interfacePos.width + interfacePos.height, interfacePos.y, interfacePos.width, interfacePos.height), textos[(int)status]);
        return btn;
    }
    float createrHorizontalBar(Rect interfacePos, string text, int margem, float GetValue, Vector2 mousePos)
    {
        float novoValor = GetValue;
        // The slider fills the right half of the row, minus two margins. At 1080 this gives x 640
        // and width 470 for a row at x 130 that is 1020 wide.
        Rect rect = new Rect(interfacePos.x + interfacePos.width / 2, interfacePos.y, interfacePos.width / 2 - margem * 2, interfacePos.height);
        createButton(interfacePos, text, margem);
        // Any press inside the whole row counts, including the label half. A press at x 875 gives
        // 235/470 = 0.5, while a press on the label clamps to 0.
        if (mousePos.x > interfacePos.x && mousePos.x < interfacePos.x + interfacePos.width && mousePos.y > interfacePos.y && mousePos.y < interfacePos.y + interfacePos.height)
            novoValor = Mathf.Clamp((mousePos.x - rect.x) / rect.width, 0, 1);

        Hud.Box(new Rect(rect.x, rect.y + rect.height / 3, rect.width, rect.height / 3), 1);
        float marginCursor = rect.height * 0.1f;
        // The knob is a pack 2 box placed at the same fraction. The caller stores the returned
        // value every frame, so dragging updates it live.
        Hud.Box(new Rect(rect.x + ((rect.width - (rect.height - marginCursor * 2)) * novoValor), rect.y + marginCursor,
            rect.height - marginCursor * 2,
            rect.height - marginCursor * 2), 2);
        Hud.RestoreBox();
        return novoValor;
    }
}
