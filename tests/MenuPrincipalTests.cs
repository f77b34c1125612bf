/*
 * Checks the title screen, the main view's texts and the save defaults written on the first start,
 * reading them from the fresh prefs file and the captured console. A second Iniciar within one
 * test reuses the same prefs file, so values set between the two starts show whether saved data is
 * kept.
 */
using UnityEngine;
using Xunit;

public class MenuPrincipalTests : Jogo
{
    [Fact]
    public void TituloLevaAVistaPrincipal()
    {
        Iniciar();
        Cmd("wait 0.5");
        Assert.Contains("\"PRESSIONE NA TELA\"", Tela());
        Cmd("click 960 540", "wait 0.5");
        string tela = Tela();
        Assert.DoesNotContain("PRESSIONE NA TELA", tela);
        // The version is interpolated under pt-BR, so 1.4 appears as "1,4" in the drawn text.
        foreach (string t in new[] { $"- V{1.4f}\"", "\"NV\"", "\"Player\"", "\"ALTERNAR HERÓI\"", "\"JOGAR\"", "\"Configurações\"", "\"Sair\"", "\"OFFLINE\"" })
            Assert.Contains(t, tela);
        // Splitting on the quoted "1" gives one more part than there are matches, so 3 parts means
        // exactly two texts read 1.
        Assert.Equal(2, tela.Split("\"1\"").Length - 1);
        Assert.Contains("\"0\"", tela);

        // A saved level and power are shown as they are.
        PlayerPrefs.SetInt("Player0_Nivel", 7);
        PlayerPrefs.SetInt("Player0_Poder", 12);
        // Restarting reloads the main view from prefs, so the new values are drawn.
        Iniciar();
        Cmd("click 960 540", "wait 0.5");
        Assert.Contains("\"7\"", Tela());
        Assert.Contains("\"12\"", Tela());
    }

    [Fact]
    public void PrimeiroInicioGravaOPadraoEODepoisMantem()
    {
        Iniciar();
        // The first start logs "update save" and writes every default, including SaveVersion 1.4.
        Assert.Contains("update save", Saida.ToString());
        foreach (string k in new[] { "Conf_VolumeMaster", "Conf_VolumeSons", "Conf_VolumeMusica" }) Assert.Equal(1f, PlayerPrefs.GetFloat(k));
        Assert.Equal(1, PlayerPrefs.GetInt("Conf_Language"));
        Assert.Equal(1, PlayerPrefs.GetInt("Conf_Graficos"));
        Assert.Equal(1, PlayerPrefs.GetInt("Conf_Shadown"));
        Assert.Equal(1, PlayerPrefs.GetInt("Conf_Detain"));
        Assert.Equal(0, PlayerPrefs.GetInt("Conf_PosProcessamento"));
        Assert.Equal(0, PlayerPrefs.GetInt("Conf_OcusionAmbiente"));
        Assert.Equal(1.4f, PlayerPrefs.GetFloat("SaveVersion"));

        PlayerPrefs.SetInt("Conf_Language", 2);
        PlayerPrefs.SetFloat("Conf_VolumeMusica", 0.3f);
        // The captured output is cleared so the check after the restart sees only what the second
        // start logged.
        Saida.GetStringBuilder().Clear();
        Iniciar();
        // A save at the current version is not rewritten, and its values are applied to
        // AudioController and Linguagem.
        Assert.DoesNotContain("update save", Saida.ToString());
        Assert.Equal(2, PlayerPrefs.GetInt("Conf_Language"));
        Assert.Equal(0.3f, AudioController.Musica);
        Assert.Equal(2, Linguagem.atualLinguagem);
    }
}
