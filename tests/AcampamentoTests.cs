/*
 * Drives the camp scene through the Jogo base class and checks the results on game objects, scene
 * names and the text that Tela returns. Each test starts from MenuPrincipal or Acampamento and
 * sends clicks, holds, keys, events and waits through Cmd or Clicar. It then reads the
 * PlayerController fields, Animator floats and sound names. Screen positions are pixel coordinates
 * tied to the layout: the press at 1825 95 opens CONFIGURAÇÕES and JoystickDireita holds on the
 * joystick. Moving a control on screen means changing these strings.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class AcampamentoTests : Jogo
{
    PlayerController Jogador => Achar<PlayerController>();
    /// <summary>
    /// A hold at 365 780. Tests append a duration in seconds, so adding " 1" presses there for one
    /// second.
    /// </summary>
    const string JoystickDireita = "hold 365 780";

    [Fact]
    public void ViagemPelaTelaDeCarregamentoEDeVolta()
    {
        // The JOGAR press goes through the Loading scene, whose text names the target, and
        // Acampamento is active one second later. Encerar sessão takes the same Loading route back
        // to Inicio.
        MenuPrincipal();
        Clicar("JOGAR");
        Assert.Equal("Loading", SceneManager.GetActiveScene().name);
        Assert.Contains("\"Acampamento\"", Tela());
        Assert.Contains("\"Viajando para\"", Tela());
        Cmd("wait 1");
        Assert.Equal("Acampamento", SceneManager.GetActiveScene().name);

        Cmd("click 1825 95", "wait 0.1");
        Assert.Contains("\"CONFIGURAÇÕES\"", Tela());
        // While CONFIGURAÇÕES is shown the InputController is disabled; closing it with X enables
        // it again.
        Assert.False(Achar<InputController>().enabled);
        Clicar("X");
        Cmd("wait 0.1");
        Assert.DoesNotContain("CONFIGURAÇÕES", Tela());
        Assert.True(Achar<InputController>().enabled);
        Cmd("click 1825 95", "wait 0.1");
        Clicar("Encerar sessão");
        Assert.Equal("Loading", SceneManager.GetActiveScene().name);
        Assert.Contains("\"Menu\"", Tela());
        Cmd("wait 1");
        Assert.Equal("Inicio", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void HudMostraOsValoresDoJogador()
    {
        Acampamento();
        string tela = Tela();
        // Only checks that each quoted value appears somewhere in Tela, not which HUD element
        // shows it.
        foreach (string t in new[] { "\"100\"", "\"20\"", "\"9999\"", "\"0\"" }) Assert.Contains(t, tela);
        Jogador.VidaAtual = 40;
        Jogador.Dinheiro = 123;
        Jogador.municoes[0].quantidade = 7;
        // The wait lets the HUD refresh from the changed fields before the screen text is read
        // again.
        Cmd("wait 0.1");
        tela = Tela();
        foreach (string t in new[] { "\"40\"", "\"7\"", "\"123\"" }) Assert.Contains(t, tela);
    }

    [Fact]
    public void AndarComOJoystick()
    {
        Acampamento();
        Transform modelo = Jogador.Anim.transform, cam = Camera.main.transform;
        Cmd(JoystickDireita + " 0.1");
        // A tenth of a second of holding already lifts Velocidade above 0.1.
        Assert.InRange(Jogador.Anim.GetFloat("Velocidade"), 0.1f, 1f);
        float x = Jogador.transform.position.x;
        Cmd(JoystickDireita + " 1");
        // 145 of a 150 pixel radius: 0.967 of MoveSpeed 5.
        Assert.InRange(Jogador.transform.position.x - x, 4.6f, 5f);
        Assert.Equal(0, Jogador.transform.position.z, 2);
        Assert.Equal(0, Jogador.transform.position.y, 2);
        Assert.True(Vector3.Angle(modelo.forward, cam.right) < 1);
        // Precision 1 rounds both values to one decimal, so the camera must stay about 24.95 to
        // 25.05 from the player after the move.
        Assert.Equal(25, Vector3.Distance(cam.position, Jogador.transform.position), 1);
        // 5 * 145 / 150 / 3 is about 1.61: the joystick fraction 0.967 times MoveSpeed 5, divided
        // by 3, compared at one decimal as 1.6.
        Assert.Equal(5 * 145 / 150f / 3, Jogador.Anim.GetFloat("Velocidade"), 1);
        Joystick js = Achar<Joystick>();
        // Once the hold ends, both axes read zero and the handle is back on the joystick's own
        // position.
        Assert.Equal((0f, 0f), (js.Horizontal, js.Vertical));
        Assert.Equal(js.transform.position, js.handle.transform.position);
        // A press that starts outside the joystick does not drive it.
        x = Jogador.transform.position.x;
        Cmd("hold 600 780 0.5");
        Assert.Equal(x, Jogador.transform.position.x);

        // Ground on layer 9 just ahead stops the player.
        Jogador.transform.position = new Vector3(28, 0, 0);
        Cmd(JoystickDireita + " 1");
        Assert.InRange(Jogador.transform.position.x, 29.8f, 30f);

        // Two StepSound events play passo0 and then passo1.
        Cmd("event StepSound", "event StepSound", "wait 0.02");
        Assert.Equal(new[] { "passo0", "passo1" }, Sons("passo"));
        MeleeWeaponTrail rastro = Jogador.GetComponent<CustomPlayer>().MaoD.GetComponentInChildren<MeleeWeaponTrail>();
        // Trail with 1 turns on emission of the MeleeWeaponTrail under the right hand, and Trail
        // with 0 turns it off.
        Cmd("event Trail 1");
        Assert.True(rastro.Emit);
        Cmd("event Trail 0");
        Assert.False(rastro.Emit);
    }

    [Fact]
    public void PocaoEArtefatosComRecarga()
    {
        Acampamento();
        Jogador.VidaAtual = 30;
        // At 30 health, key E adds 60. A second press right away changes nothing and leaves
        // PoteDelayAtual between 44 and 45.
        Cmd("key E");
        Assert.Equal(90, Jogador.VidaAtual);
        Cmd("key E");
        Assert.Equal(90, Jogador.VidaAtual);
        Assert.InRange(Jogador.PoteDelayAtual, 44, 45);
        Cmd("wait 45");
        // After the 45 s wait, the click at 1075 985 works like key E: 90 plus 60 ends at 100.
        Cmd("click 1075 985");
        Assert.Equal(100, Jogador.VidaAtual);

        // Item 4 goes into artefato slot 1 and RefleshEquip applies it. Alpha2 then starts a 10 s
        // delay, and a second Alpha2 one second later leaves it counting down at 8.9 to 9. Once it
        // runs out, the click at 705 985 starts it again.
        Jogador.artefato[1] = BancoDados.GetItem(4);
        Jogador.RefleshEquip();
        Cmd("wait 10.1", "key Alpha2");
        Assert.InRange(Jogador.ArtefatosDelayAtual[1], 9.9f, 10);
        Cmd("wait 1", "key Alpha2");
        Assert.InRange(Jogador.ArtefatosDelayAtual[1], 8.9f, 9);
        Cmd("wait 9", "click 705 985");
        Assert.InRange(Jogador.ArtefatosDelayAtual[1], 9.9f, 10);
    }

    [Fact]
    public void ModeloDaArmaSegueSprites3D()
    {
        Acampamento();
        CustomPlayer cp = Jogador.GetComponent<CustomPlayer>();
        // Right after loading, the Sprite2D3D in the right hand has one child, named 3D.
        Assert.Equal(new[] { "3D" }, cp.MaoD.GetComponentInChildren<Sprite2D3D>().transform.Cast<Transform>().Select(t => t.gameObject.name));
        Cmd("click 1825 95", "wait 0.1");
        Clicar("Tela/Gráficos");
        Cmd("wait 0.1");
        Clicar("Sprites 3D");
        Cmd("wait 0.1");
        Clicar("X");
        // The child is read only after this hold and a short wait, once Sprites 3D has been
        // switched in the settings.
        Cmd("hold 1750 540 0.5", "wait 0.1");
        Assert.Equal(new[] { "2D" }, cp.MaoD.GetComponentInChildren<Sprite2D3D>().transform.Cast<Transform>().Select(t => t.gameObject.name));
    }

    [Fact]
    public void ContornoSoComAlgoEntreJogadorECamera()
    {
        Acampamento();
        Outline contorno = Jogador.GetComponent<Outline>();
        Transform boneco = Achar<MonstroController>().transform;
        Cmd("wait 0.1");
        // With the MonstroController in its starting place the Outline stays off. At (0, 0, -1.5)
        // it turns on, and 3 further along x it turns off again.
        Assert.False(contorno.enabled);
        boneco.position = new Vector3(0, 0, -1.5f);
        Cmd("wait 0.1");
        Assert.True(contorno.enabled);
        boneco.position = new Vector3(3, 0, -1.5f);
        Cmd("wait 0.1");
        Assert.False(contorno.enabled);
    }
}
