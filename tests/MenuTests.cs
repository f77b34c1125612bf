/*
 * Exercises the hero editor and the settings pages from the main view, checking results through
 * prefs, scene components, the audio mixer, the post-processing profile and drawn text.
 * Configuracoes opens settings and, when given a label, clicks that page's tab. Several tests
 * restart the host midway to check that changes survive a new start with the same prefs file.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.Rendering.PostProcessing;
using Xunit;

public class MenuTests : Jogo
{

    /// <summary>
    /// With a null page it stops on the page settings opens on.
    /// </summary>
    void Configuracoes(string pagina)
    {
        MenuPrincipal();
        Clicar("Configurações");
        Cmd("wait 0.1");
        if (pagina != null) { Clicar(pagina); Cmd("wait 0.1"); }
    }

    [Fact]
    public void EditorDeHeroiTrocaSkinENome()
    {
        EditorDeHeroi();
        // Sorted by group: 0 Custom, 3 Youtubers, 4 Parceiros, 2 Games, 1 Outros.
        Cmd(Slot(1));
        BancoDados.Skin escolhida = BancoDados.thisComponent.skin[3];
        Assert.Equal(3, PlayerPrefs.GetInt("Player0_Skin"));
        Assert.Same(escolhida.textura, Heroi.modelCorp.GetComponent<Renderer>().material.mainTexture);
        GameObject[] olhos = Heroi.olho.GetComponent<OlhosAnim>().olho;
        Assert.Equal(new[] { false, true, false, true }, olhos.Select(o => o.activeSelf));
        Assert.Equal((Color)escolhida.corOlho, olhos[0].GetComponent<Renderer>().material.color);

        // The apply button is drawn only once the name is being edited.
        Assert.DoesNotContain("Aplicar nome", Tela());
        Clicar("Player");
        // Six backspaces clear the six letters of "Player" before typing; applying saves the name
        // and gives it to the hero.
        Cmd("type \\b\\b\\b\\b\\b\\bAna", "wait 0.1");
        Clicar("Aplicar nome");
        Assert.Equal("Ana", PlayerPrefs.GetString("Player0_Name"));
        Assert.Equal("Ana", Heroi.playerName);
        Cmd("wait 0.1");
        Clicar("Ana");
        // Three backspaces clear "Ana", and applying an empty name gives the hero "Player" again.
        Cmd("type \\b\\b\\b", "wait 0.1");
        Clicar("Aplicar nome");
        Assert.Equal("Player", Heroi.playerName);

        // CONCLUÍDO returns to the main view with the name shown; reopening the editor and closing
        // it with X also returns there.
        Clicar("CONCLUÍDO");
        Cmd("wait 0.1");
        Assert.Contains("\"Player\"", Tela());
        Clicar("ALTERNAR HERÓI");
        Cmd("wait 0.1");
        Clicar("X");
        Cmd("wait 0.1");
        Assert.Contains("\"JOGAR\"", Tela());
    }

    [Fact]
    public void IdiomaPassaPelosTresEFicaGravado()
    {
        // Each click on the language button moves to the next language, Portuguese, then Spanish,
        // then English, and the button's own label and the item names change with it; English is
        // stored as 0.
        Configuracoes("Jogo");
        Assert.Contains("\"Português\"", Tela());
        Clicar("Linguagem");
        Cmd("wait 0.1");
        Assert.Contains("\"Español\"", Tela());
        Assert.Contains("\"JUEGO\"", Tela());
        Assert.Equal("Hacha", BancoDados.thisComponent.Itens[5].nome);
        Clicar("Idioma");
        Cmd("wait 0.1");
        Assert.Contains("\"English\"", Tela());
        Assert.Equal("Axe", BancoDados.thisComponent.Itens[5].nome);
        Assert.Equal(0, PlayerPrefs.GetInt("Conf_Language"));
        Clicar("X");
        Cmd("wait 0.1", "click 960 540", "wait 0.1");
        Assert.Contains("\"PLAY\"", Tela());

        // After a restart the title is drawn in English, and one more click from English stores 1,
        // the Portuguese default.
        Iniciar();
        Cmd("wait 0.1");
        Assert.Contains("\"TAP THE SCREEN\"", Tela());
        Clicar("TAP THE SCREEN");
        Cmd("wait 0.1");
        Clicar("Settings");
        Cmd("wait 0.1");
        Clicar("Game");
        Cmd("wait 0.1");
        Clicar("Language");
        Assert.Equal(1, PlayerPrefs.GetInt("Conf_Language"));
    }

    [Fact]
    public void VolumeSegueOPonteiroNaBarraEGravaAoSoltar()
    {
        Configuracoes("Áudio");
        AudioMixer mixer = BancoDados.thisComponent.GetComponent<AudioController>().masterMixerInsp;
        // Row "Musica" at y 325; its bar runs from x 640 over 470 pixels.
        Cmd("hold 875 360 0.2");
        Assert.Equal(0.5f, PlayerPrefs.GetFloat("Conf_VolumeMusica"), 2);
        Assert.True(mixer.GetFloat("Musica", out float db));
        Assert.Equal(-10f, db, 1);
        Assert.Equal(1f, PlayerPrefs.GetFloat("Conf_VolumeMaster"));
        // x 650 is only 10 pixels into its bar, about 0.02, and the master group reads -80 dB.
        Cmd("hold 650 275 0.2");
        Assert.True(mixer.GetFloat("Master", out db));
        Assert.Equal(-80f, db);
    }

    [Fact]
    public void GraficosLigamEfeitosESombraEFicamGravados()
    {
        Configuracoes("Tela/Gráficos");
        GameObject cam = Camera.main.gameObject;
        PostProcessProfile perfil = cam.GetComponent<PostProcessVolume>().sharedProfile;
        // Post-processing starts off, as its saved default is 0.
        Assert.False(cam.GetComponent<PostProcessLayer>().enabled);
        Clicar("Qualidade");
        Assert.Equal(2, QualitySettings.GetQualityLevel());
        // Turning post-processing on enables the layer and the volume and activates profile
        // setting 1, while setting 0 stays off until the ambient occlusion toggle.
        Clicar("Post Processamento");
        Assert.True(cam.GetComponent<PostProcessLayer>().enabled && cam.GetComponent<PostProcessVolume>().enabled);
        Assert.True(perfil.settings[1].active);
        Assert.False(perfil.settings[0].active);
        Clicar("Oclusão de Ambiente");
        Assert.True(perfil.settings[0].active);
        // Turning shadows off sets the light to no shadows, and the 3D sprites toggle clears
        // Configuration.Detain.
        Clicar("Sombras");
        Assert.Equal(LightShadows.None, GameObject.FindObjectOfType<Light>().shadows);
        Clicar("Sprites 3D");
        Assert.False(Configuration.Detain);

        // After a restart the quality level, shadows and occlusion come back from prefs, and
        // Detain is stored as 0.
        Iniciar();
        Cmd("wait 0.1");
        Assert.Equal(2, QualitySettings.GetQualityLevel());
        Assert.Equal(LightShadows.None, GameObject.FindObjectOfType<Light>().shadows);
        Assert.True(Camera.main.GetComponent<PostProcessVolume>().sharedProfile.settings[0].active);
        Assert.Equal(0, PlayerPrefs.GetInt("Conf_Detain"));
    }

    [Fact]
    public void CreditosAbremOsLinksEVoltarFunciona()
    {
        Configuracoes("Créditos");
        // Each credits entry clicked writes an OpenURL line to the captured console.
        Clicar("Ana Exemplo - Administrador do Discord.");
        Clicar("A toda comunidade que participou e ajudou no discord.");
        Assert.Contains("OpenURL https://videos.example/channel/ana-exemplo", Saida.ToString());
        Assert.Contains("OpenURL https://chat.example/comunidade", Saida.ToString());
        Cmd("wait 0.1");
        // Voltar returns to the settings title, and X closes settings.
        Clicar("Voltar");
        Cmd("wait 0.1");
        Assert.Contains("\"CONFIGURAÇÕES\"", Tela());
        Clicar("X");
        Cmd("wait 0.1");
        Assert.DoesNotContain("CONFIGURAÇÕES", Tela());
    }

    [Fact]
    public void SairEncerraOJogo()
    {
        MenuPrincipal();
        // Host.Run returns false for this click, and the quit request flag is set.
        Assert.False(Host.Run("click " + Centro("Sair")));
        Assert.True(Application.quitRequested);
    }

    [Fact]
    public void MenuGanhaVida()
    {
        Iniciar();
        Hud_MenuPrincipal menu = Achar<Hud_MenuPrincipal>();
        Transform cam = Camera.main.transform, cabeca = menu.Player.transform.Find("Cabeca");
        // Within 3 s the camera reaches EixoPos[1] after the title click, and EixoPos[3] after
        // opening the hero editor.
        Cmd("click 960 540", "wait 3");
        Assert.True(Vector3.Distance(cam.position, menu.EixoPos[1].transform.position) < 0.05f);
        Clicar("ALTERNAR HERÓI");
        Cmd("wait 3");
        Assert.True(Vector3.Distance(cam.position, menu.EixoPos[3].transform.position) < 0.05f);

        Transform alvo = Achar<MouseMove>().transform;
        // Clicking the top right corner moves the MouseMove target to (0.5, 2.1, -3), and after 20
        // s the head points at it within 2 degrees.
        Cmd("click 1920 0", "wait 0.1");
        Assert.Equal(new Vector3(0.5f, 2.1f, -3), alvo.position);
        Cmd("wait 20");
        Assert.True(Vector3.Angle(cabeca.forward, alvo.position - cabeca.position) < 2);

        OlhosAnim olhos = menu.Player.GetComponent<CustomPlayer>().olho.GetComponent<OlhosAnim>();
        bool fechou = false, direita = false, esquerda = false;
        // 400 steps of 0.02 s give 8 s of frames, in which the eyes must close at least once
        // (scale z of 0) and both must look past 0.249 to the right and to the left.
        for (int i = 0; i < 400; i++)
        {
            Cmd("wait 0.02");
            float x0 = olhos.olho[0].transform.localPosition.x, x1 = olhos.olho[1].transform.localPosition.x;
            fechou |= olhos.transform.localScale.z == 0;
            direita |= x0 > 0.249f && x1 > 0.249f;
            esquerda |= x0 < -0.249f && x1 < -0.249f;
        }
        Assert.True(fechou && direita && esquerda);
    }
}
