/*
 * Fights in the camp scene: sword combos on the MonstroController named Boneco, bow shots that hit
 * or miss, a lever that spawns monsters, and a monster that chases and hits the PlayerController.
 * Tests read health fields, Animator triggers and bools, material keywords, TextMeshPro texts and
 * sound names after timed holds at the Ataque and Arco positions. Boneco is looked up by name on
 * every read, so moving it in a test is seen by later asserts. Zumbi adds monsters built from
 * entry 2.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class CombateTests : Jogo
{
    PlayerController Jogador => Achar<PlayerController>();
    MonstroController Boneco => Engine.Objects.First(o => o.name == "Boneco").GetComponent<MonstroController>();
    const string Ataque = "hold 1750 780", Arco = "hold 1750 540";

    /// <summary>
    /// Instantiates the prefab of Monstros entry 2 at pos and calls StartMonstro with that entry.
    /// The lever test finds these monsters by id == 2.
    /// </summary>
    static MonstroController Zumbi(Vector3 pos)
    {
        BancoDados.monstros z = BancoDados.thisComponent.Monstros[2];
        GameObject g = Object.Instantiate(z.prefab, pos, Quaternion.identity);
        g.GetComponent<MonstroController>().StartMonstro(z);
        return g.GetComponent<MonstroController>();
    }

    [Fact]
    public void EspadaGolpeiaEmComboEZumbiMorre()
    {
        Acampamento();
        Cmd(Ataque + " 1.1");
        // Combo of the sword: 10, 10, then 20 on the "danoTotal" hit.
        Assert.Equal(100000 - 40, Boneco.vida);
        // The three StartAtack triggers in 1.1 s of holding match the three combo hits.
        Assert.Equal(3, Jogador.Anim.triggers.Count(t => t == "StartAtack"));
        // At this point exactly two TextMeshPro objects exist, reading 10 and then 20 in
        // Engine.Objects order.
        Assert.Equal(new[] { "10", "20" }, Engine.Objects.Select(o => o.GetComponent<TMPro.TextMeshPro>()).Where(t => t).Select(t => t.text).ToArray());
        Assert.NotEmpty(Sons("acerto_Espada"));

        // With 5 health, the next hit turns on _EMISSION for under 0.2 s. Health drops below 1,
        // yet Boneco's MonstroController still exists.
        Boneco.vida = 5;
        Cmd("wait 0.5", Ataque + " 0.02");
        Assert.True(Boneco.meshs[0].material.IsKeywordEnabled("_EMISSION"));
        Cmd("wait 0.2");
        Assert.False(Boneco.meshs[0].material.IsKeywordEnabled("_EMISSION"));
        Assert.True(Boneco.vida < 1);
        Assert.True(Boneco);

        Boneco.transform.position = new Vector3(0, 0, 10);
        MonstroController zumbi = Zumbi(new Vector3(-1.5f, 0, 1.5f));
        GameObject corpo = zumbi.gameObject;
        zumbi.vida = 10;
        Cmd("wait 0.5", Ataque + " 0.1");
        // On death the zombie's MonstroController is destroyed. Its GameObject stays as a body
        // with Morto set and no Collider, and is gone a second later.
        Assert.False(zumbi);
        Assert.True(corpo);
        Assert.True(corpo.GetComponentInChildren<Animator>().GetBool("Morto"));
        Assert.Null(corpo.GetComponent<Collider>());
        Assert.NotEmpty(Sons("zumbi_morte"));
        Cmd("wait 1");
        Assert.False(corpo);

        // With Boneco 10 away and the zombie gone, the swing hits nothing and plays erro_Espada.
        Cmd("wait 1", Ataque + " 0.1");
        Assert.NotEmpty(Sons("erro_Espada"));

        // A monster with no Animator attacks and dies all the same.
        MonstroController semAnimador = Zumbi(new Vector3(1.2f, 0, 0));
        Cmd("wait 0.1");
        // anim is cleared 0.1 s after spawning. The pre-attack sound and death by AplicHit(100)
        // must still work without it.
        semAnimador.anim = null;
        Cmd("wait 1");
        Assert.NotEmpty(Sons("zumbi_preataque"));
        corpo = semAnimador.gameObject;
        semAnimador.AplicHit(100);
        Cmd("wait 1.1");
        Assert.False(corpo);
    }

    [Fact]
    public void ArcoAtiraFlechasQueAcertamOuErram()
    {
        Acampamento();
        CustomPlayer cp = Jogador.GetComponent<CustomPlayer>();
        // A 0.02 s press starts the bow: ArcoAtaque is set, a Sprite2D3D appears in the left hand
        // and arco_carregar plays.
        Cmd(Arco + " 0.02");
        Assert.True(Jogador.Anim.GetBool("ArcoAtaque"));
        Assert.NotNull(cp.MaoE.GetComponentInChildren<Sprite2D3D>());
        Assert.NotEmpty(Sons("arco_carregar"));
        // After 0.5 s the shot is over: ammunition goes from 20 to 19 and Boneco loses 15. The
        // arrow's Modelo is left as a direct child of Boneco, separate from eixoRot.
        Cmd("wait 0.5");
        Assert.False(Jogador.Anim.GetBool("ArcoAtaque"));
        Assert.Equal(19, Jogador.municoes[0].quantidade);
        Assert.Equal(100000 - 15, Boneco.vida);
        Assert.NotEmpty(Sons("flecha_acerto"));
        Assert.Contains(Boneco.transform.Cast<Transform>(), t => t.gameObject.name == "Modelo" && t.parent == Boneco.transform && t.GetComponent<Renderer>() && !t.GetComponent<Animator>() && t != Boneco.eixoRot.transform);

        // Facing (-6, 0, 6) the arrow misses, and its Modelo ends up under the object named
        // Ferreiro.
        Jogador.Anim.transform.rotation = Quaternion.LookRotation(new Vector3(-6, 0, 6));
        Cmd(Arco + " 0.5", "wait 0.5");
        Assert.NotEmpty(Sons("flecha_erro"));
        Assert.Equal(18, Jogador.municoes[0].quantidade);
        Assert.Contains(Engine.Objects, o => o.name == "Modelo" && o.transform.parent && o.transform.parent.gameObject.name == "Ferreiro");

        // With no ammunition the press never sets ArcoAtaque and no Flecha(Clone) appears.
        Jogador.municoes[0].quantidade = 0;
        Cmd(Arco + " 0.5", "wait 0.5");
        Assert.False(Jogador.Anim.GetBool("ArcoAtaque"));
        Assert.DoesNotContain(Engine.Objects, o => o.name == "Flecha(Clone)");
    }

    [Fact]
    public void AlavancaLigaOSpawnDeZumbis()
    {
        Acampamento();
        Transform haste = Engine.Objects.First(o => o.name == "Haste").transform;
        // -135 degrees off, -45 on.
        Assert.Equal(-0.707f, haste.forward.z, 2);
        ClicarNo("Alavanca");
        Assert.Equal(0.707f, haste.forward.z, 2);
        Assert.Equal("alavanca_liga", Achar<Interruptor>().GetComponent<AudioSource>().clip.name);
        // 3.1 s after switching on, exactly one id 2 monster exists, with 60 health and within 2.2
        // of (12, 0, 8).
        Cmd("wait 3.1");
        MonstroController[] zumbis() => Engine.Objects.Select(o => o.GetComponent<MonstroController>()).Where(m => m && m.id == 2).ToArray();
        Assert.Single(zumbis());
        Assert.Equal(60, zumbis()[0].vida);
        Assert.InRange(Vector3.Distance(zumbis()[0].transform.position, new Vector3(12, 0, 8)), 0, 2.2f);
        // Nine seconds later there are 3. After one is killed and 7.1 s pass, the count is back to
        // 3.
        Cmd("wait 9");
        Assert.Equal(3, zumbis().Length);
        zumbis()[0].AplicHit(100);
        Cmd("wait 7.1");
        Assert.Equal(3, zumbis().Length);

        // Switched off, no replacement comes: after another kill and 7 s only 2 remain.
        ClicarNo("Alavanca");
        Assert.Equal(-0.707f, haste.forward.z, 2);
        zumbis()[0].AplicHit(100);
        Cmd("wait 7");
        Assert.Equal(2, zumbis().Length);
    }

    [Fact]
    public void ZumbiPersegueEAtacaOJogador()
    {
        Acampamento();
        MonstroController zumbi = Zumbi(new Vector3(6, 0, 0));
        Cmd("wait 1.1");
        float x = zumbi.transform.position.x;
        Cmd("wait 1");
        // SpeedMove 1.5 units a second.
        Assert.Equal(1.5f, x - zumbi.transform.position.x, 1);
        Cmd("wait 2.1");
        // By now it has stopped 1.3 to 1.5 from the player and triggered StartAtack.
        Assert.InRange(Vector3.Distance(zumbi.transform.position, Jogador.transform.position), 1.3f, 1.5f);
        Assert.Contains("StartAtack", zumbi.anim.triggers);
        Assert.NotEmpty(Sons("zumbi_preataque"));
        // Polls in 0.02 s steps, up to 0.6 s, until the first hit lands. That hit takes exactly 10
        // and lights the player's emission.
        for (int i = 0; i < 30 && Jogador.VidaAtual == 100; i++) Cmd("wait 0.02");
        Assert.Equal(90, Jogador.VidaAtual);
        Assert.True(Jogador.meshs[0].material.IsKeywordEnabled("_EMISSION"));
        // A further second brings no second hit.
        Cmd("wait 1");
        Assert.Equal(90, Jogador.VidaAtual);

        // Starting at 5 health, VidaAtual reads 100 again 1.5 s later.
        Jogador.VidaAtual = 5;
        Cmd("wait 1.5");
        Assert.Equal(100, Jogador.VidaAtual);

        // Out of the attack angle: the wind-up ends without a hit.
        Jogador.VidaAtual = 50;
        // The zombie came from +x toward the player; eixoRot now faces +x, away from the player.
        zumbi.eixoRot.transform.rotation = Quaternion.LookRotation(Vector3.right);
        Cmd("wait 2.1");
        Assert.Equal(50, Jogador.VidaAtual);
    }
}
