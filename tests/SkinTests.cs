/*
 * Points the game's web host mapping at a local skin server on a free loopback port through
 * UNITY_WEB_HOSTS, so applying a name in the hero editor downloads a skin from it. The port field
 * is set before the base constructor runs, and the server and variable are set in this
 * constructor. Dispose stops the server, clears the variable, then lets the base restore the
 * console.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using Xunit;

public class SkinTests : Jogo
{
    readonly SkinServer servidor;
    readonly int porta = PortaLivre();

    public SkinTests()
    {
        servidor = new SkinServer(porta);
        Environment.SetEnvironmentVariable("UNITY_WEB_HOSTS", "tlauncher.org=127.0.0.1:" + porta);
    }
    public override void Dispose()
    {
        servidor.Dispose();
        Environment.SetEnvironmentVariable("UNITY_WEB_HOSTS", null);
        base.Dispose();
    }
    /// <summary>
    /// Binding port 0 lets the system choose a free loopback port, which is read and released for
    /// the server to use.
    /// </summary>
    static int PortaLivre()
    {
        TcpListener l = new TcpListener(IPAddress.Loopback, 0);
        l.Start();
        int p = ((IPEndPoint)l.LocalEndpoint).Port;
        l.Stop();
        return p;
    }

    Texture Corpo => Heroi.modelCorp.GetComponent<Renderer>().material.mainTexture;

    /// <summary>Applies a name in the hero editor, then runs frames until the download has ended.</summary>
    void AplicarNome(string nome, string depois = null)
    {
        Clicar(Heroi.playerName);
        Cmd("type \\b\\b\\b\\b\\b\\b" + nome, "wait 0.02");
        Clicar("Aplicar nome");
        if (depois != null) Cmd(depois);
        var relogio = System.Diagnostics.Stopwatch.StartNew();
        // Runs 0.02 s frames, with 5 ms of real sleep between them, until no coroutine runs or 15
        // s of real time pass.
        while (Engine.RunningCoroutines > 0 && relogio.Elapsed.TotalSeconds < 15) { Cmd("wait 0.02"); Thread.Sleep(5); }
        Cmd("wait 0.1");
    }

    [Fact]
    public void NomeBaixaASkinDoServidor()
    {
        EditorDeHeroi();
        AplicarNome("Ana");
        // This name downloads a skin of type 1, 64 pixels high, which becomes the body texture
        // with every eye hidden.
        Assert.Equal(1, Hud_MenuPrincipal.customSkinType);
        Assert.NotNull(Hud_MenuPrincipal.customSkin);
        Assert.Same(Heroi.tempSkin, Corpo);
        Assert.Equal(64, Heroi.tempSkin.height);
        Assert.All(Heroi.olho.GetComponent<OlhosAnim>().olho, o => Assert.False(o.activeSelf));

        // Slot 1 shows stock skin 3, and slot 0 saves 0 and brings the downloaded texture back.
        Cmd(Slot(1), "wait 0.1");
        Assert.Same(BancoDados.thisComponent.skin[3].textura, Corpo);
        Cmd(Slot(0), "wait 0.1");
        Assert.Equal(0, PlayerPrefs.GetInt("Player0_Skin"));
        Assert.Same(Heroi.tempSkin, Corpo);

        AplicarNome("Bruno");
        Assert.Equal(2, Hud_MenuPrincipal.customSkinType);
        Assert.Same(Heroi.tempSkin, Corpo);
    }

    [Fact]
    public void SkinIncompativelDesconhecidaOuSemServidor()
    {
        EditorDeHeroi();
        Texture padrao = BancoDados.thisComponent.skin[0].textura;
        AplicarNome("Carla");
        // This name gives the incompatible message, no skin and the default body texture, and the
        // unknown name gives type 0.
        Assert.Contains("incompatível.\"", Tela());
        Assert.Null(Heroi.tempSkin);
        Assert.Null(Hud_MenuPrincipal.customSkin);
        Assert.Same(padrao, Corpo);

        AplicarNome("Zed");
        Assert.Equal(0, Hud_MenuPrincipal.customSkinType);
        Assert.Same(padrao, Corpo);

        servidor.Dispose();
        // With the server stopped, the same name that downloaded before leaves no skin.
        AplicarNome("Ana");
        Assert.Null(Hud_MenuPrincipal.customSkin);
        Assert.Same(padrao, Corpo);
    }

    [Fact]
    public void EscolhaFeitaDuranteODownloadFica()
    {
        EditorDeHeroi();
        // Slot 1 is clicked during the download; the skin still downloads, but the chosen stock
        // skin stays on the body.
        AplicarNome("Ana", Slot(1));
        Assert.NotNull(Hud_MenuPrincipal.customSkin);
        Assert.Equal(3, Heroi.SkinId);
        Assert.Same(BancoDados.thisComponent.skin[3].textura, Corpo);
    }
}
