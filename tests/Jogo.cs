// Test helper: a fresh save file, the Portuguese culture, the example's host started on scene 0, and
// its output captured.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Jogo : IDisposable
{
    protected readonly StringWriter Saida = new StringWriter();
    readonly TextWriter console = Console.Out;

    protected Jogo()
    {
        Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt"));
        PlayerPrefs.DeleteAll();
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = new CultureInfo("pt-BR");
        Console.SetOut(Saida);
    }
    public virtual void Dispose() => Console.SetOut(console);

    protected void Iniciar() => Host.Start();
    protected void Cmd(params string[] linhas)
    {
        foreach (string l in linhas) Host.Run(l);
    }
    protected string Tela() => Host.Screen();
    protected static T Achar<T>() where T : Component => UnityEngine.Object.FindObjectOfType<T>();

    /// <summary>Names of the clips that the scene's sound sources play now, whose names start with the prefix.</summary>
    protected static string[] Sons(string prefixo) => Engine.Objects.Select(o => o.GetComponent<AudioSource>())
        .Where(a => a && a.clip && a.clip.name.StartsWith(prefixo) && a.isPlaying).Select(a => a.clip.name).ToArray();
    /// <summary>Clicks the screen point of the centre of the named object's collider.</summary>
    protected void ClicarNo(string nome)
    {
        Vector3 p = Camera.main.WorldToScreenPoint(Engine.Objects.First(o => o.name == nome).GetComponent<Collider>().Center);
        Cmd($"click {p.x:0} {Screen.height - p.y:0}");
    }
    /// <summary>"X Y" of the middle of the first text drawn last frame that equals it.</summary>
    protected string Centro(string texto)
    {
        var t = GUI.Drawn.FirstOrDefault(d => d.text == texto);
        Assert.True(t.text != null, "not on screen: " + texto + "\n" + Tela());
        return $"{t.rect.x + t.rect.width / 2:0} {t.rect.y + t.rect.height / 2:0}";
    }
    /// <summary>Clicks the middle of the first text drawn last frame that equals it.</summary>
    protected void Clicar(string texto) => Cmd("click " + Centro(texto));
    /// <summary>Title, then the main view.</summary>
    protected void MenuPrincipal()
    {
        Iniciar();
        Cmd("wait 0.2", "click 960 540", "wait 0.2");
    }
    /// <summary>From the main view into the hero editor.</summary>
    protected void EditorDeHeroi()
    {
        MenuPrincipal();
        Clicar("ALTERNAR HERÓI");
        Cmd("wait 0.1");
    }
    protected static CustomPlayer Heroi => Achar<Hud_MenuPrincipal>().Player.GetComponent<CustomPlayer>();
    /// <summary>"click X Y" on slot a of the hero editor's skin grid.</summary>
    protected static string Slot(int a) => $"click {980 + 200 * (a % 4)} {190 + 240 * (a / 4)}";
    /// <summary>From the main view through the loading screen into the camp.</summary>
    protected void Acampamento()
    {
        MenuPrincipal();
        Clicar("JOGAR");
        Cmd("wait 1");
        Assert.Equal("Acampamento", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
    }
}
