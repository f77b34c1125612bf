/*
 * Checks data rules: that every language pack matches the Portuguese built-in texts in shape, how
 * item power scales damage and is capped, which items the random draws can give, and that
 * recycling an equipped weapon empties its slot.
 */
using System.Linq;
using Xunit;

public class RegrasTests : Jogo
{
    [Fact]
    public void PacotesDeIdiomaTemAsMesmasEntradasQueOsTextosEmbutidos()
    {
        Iniciar();
        Linguagem.idiomas[] idiomas = BancoDados.thisComponent.GetComponent<Linguagem>().Idiomas;
        // Entry counts of the Portuguese built-ins, page by page (1-11).
        int[] embutidos = { 7, 3, 5, 4, 1, 3, 6, 5, 8, 3, 10 };
        foreach (Linguagem.idiomas i in idiomas)
        {
            string[][] paginas = { i.Principal_Textos, i.Principal_Opcoes, i.Menu_Title, i.Menu_Texto, i.Menu_TextoGame, i.Menu_TextoAudio,
                i.Menu_TextoQualidade, i.Menu_TextoGraficos, i.Loja_Textos, i.Character_Raridade, i.Character_Textos };
            // Each pack must have the same count of non-null entries per page, entries without
            // edge whitespace, and a PacoteItens text that splits on '$' into one part per item.
            Assert.Equal(embutidos, paginas.Select(p => p.Count(e => e != null)));
            Assert.All(paginas.SelectMany(p => p).Where(e => e != null), e => Assert.Equal(e.Trim(), e));
            Assert.Equal(BancoDados.thisComponent.Itens.Length, i.PacoteItens.text.Split('$').Length);
        }
        Assert.Equal("Equipamento" + System.Environment.NewLine + "aleatório", idiomas[1].Loja_Textos[1]);
        Assert.Equal(new[] { "Pressione na tela", "Alternar Herói", "Offline", "Alterar", "Jogar", "Concluído", "Aplicar nome" }, idiomas[1].Principal_Textos.Take(7));
        Assert.Equal("Tempo de recarga entre os usos.", BancoDados.thisComponent.Itens[4].artefatoStatus.comentario);
    }

    [Fact]
    public void PoderDoItemEscalaODanoEAFaixaAleatoriaSoTemEquipamentoComum()
    {
        Iniciar();
        // e^(0.0438 * 10) = 1.5496: 10..20 becomes 15..30 after truncation; power is kept within 1..99.
        BancoDados.itens espada = BancoDados.GetItem(1, 10);
        Assert.Equal((15, 30), (espada.armaStatus.ArmaDano.x, espada.armaStatus.ArmaDano.y));
        Assert.Equal(10, espada.armaStatus.ArmaPower);
        // A power of 150 is kept at 99.
        Assert.Equal(99, BancoDados.GetItem(1, 150).Poder);
        Assert.Equal(20, BancoDados.GetItem(3, 4).armaduraStatus.ArmaduraBonusVida);
        // At power 1, e^0.0438 = 1.0448 turns 10..20 into 10.4..20.9, which truncates back to
        // 10..20.
        Assert.Equal((10, 20), (BancoDados.GetItem(1, 1).armaStatus.ArmaDano.x, BancoDados.GetItem(1, 1).armaStatus.ArmaDano.y));

        // 300 weapon draws must cover exactly ids 1, 2, 3 and 5, and the artefact draw always
        // gives 4.
        var sorteados = Enumerable.Range(0, 300).Select(_ => BancoDados.GetRandArma()).Distinct().OrderBy(i => i);
        Assert.Equal(new[] { 1, 2, 3, 5 }, sorteados);
        Assert.Equal(4, BancoDados.GetRandArtefato());
    }

    [Fact]
    public void ReciclarItemEquipadoEsvaziaOEspaco()
    {
        Acampamento();
        PlayerController pc = Achar<PlayerController>();
        // Opens the inventory and the equipped weapon's details, the sword the camp starts with.
        Cmd("key I", "wait 0.1", "click 155 280", "wait 0.1");
        Clicar("RECICLAR");
        // Recycling the equipped weapon sets its slot to id 0 and pays 50 without adding anything
        // to the bag, and the empty slot then offers no recycling.
        Assert.Equal(0, pc.arma.id);
        Assert.Equal(9999 + 50, pc.Dinheiro);
        Assert.Empty(pc.bag);
        Cmd("wait 0.1", "click 155 280", "wait 0.1");
        Assert.DoesNotContain("RECICLAR", Tela());
    }
}
