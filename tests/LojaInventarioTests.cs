using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LojaInventarioTests : Jogo
{
    PlayerController Jogador => Achar<PlayerController>();
    Hud_Loja Loja => Achar<Hud_Loja>();

    /// <summary>
    /// Holds the pointer on the centre of the drawn text, then runs 0.1 s more so the next screen
    /// is drawn; the seconds are written with the invariant culture because the base class sets
    /// pt-BR, which would write 0.5 as "0,5".
    /// </summary>
    void Segurar(string texto, float segundos)
    {
        Cmd($"hold {Centro(texto)} {segundos.ToString(System.Globalization.CultureInfo.InvariantCulture)}", "wait 0.1");
    }
    /// <summary>
    /// Clicks the centre of the collider of the object named Ferreiro, then runs 0.1 s so the shop
    /// opens.
    /// </summary>
    void AbrirLoja()
    {
        Acampamento();
        ClicarNo("Ferreiro");
        Cmd("wait 0.1");
    }

    [Fact]
    public void FerreiroVendeEquipamentoAleatorio()
    {
        AbrirLoja();
        Assert.True(Loja.Ativo);
        // Opening the shop plays exactly one clip with this prefix and hides the joystick and
        // attack button images until the shop closes.
        Assert.Equal(new[] { "ferreiro0" }, Sons("ferreiro0"));
        Assert.False(Achar<Joystick>().GetComponent<Image>().enabled);
        Assert.False(Achar<InputController>().virtualButtonAtack.animHit[1].GetComponent<Image>().enabled);

        // A 0.5 s hold is too short to buy, so money stays at 9999 and the bag stays empty.
        Segurar("NEGOCIAR", 0.5f);
        Assert.Equal(9999, Jogador.Dinheiro);
        Assert.Empty(Jogador.bag);

        // A 1.1 s hold buys one random item for 89, leaving 9910; its id is from the same pool
        // that GetRandArma draws from, with power 1 to 3.
        Segurar("NEGOCIAR", 1.1f);
        Assert.Equal(9999 - 89, Jogador.Dinheiro);
        BancoDados.itens item = Assert.Single(Jogador.bag);
        Assert.Contains(item.id, new[] { 1, 2, 3, 5 });
        Assert.InRange(item.Poder, 1, 3);
        string tela = Tela();
        Assert.Contains("\"RECEBIDO\"", tela);
        Assert.Contains($"\"{item.Poder}\"", tela);
        Assert.Contains($"\"{item.nome}\"", tela);
        // A hold where the offer button was buys nothing while the received item shows.
        Cmd("hold 1470 835 1.2");
        Assert.Single(Jogador.bag);
        // Dismissing the received item returns to the shop; the screen text is uppercased before
        // the title check.
        Clicar("DEMAIS!");
        Cmd("wait 0.1");
        Assert.Contains("\"FERREIRO\"", Tela().ToUpper());

        // D, D, A steps through the offers and lands on the sword, whose purchase becomes bag[1]
        // with id 1.
        Cmd("key D", "key D", "key A", "wait 0.1");
        Assert.Contains("\"Espada\"", Tela());
        Segurar("NEGOCIAR", 1.1f);
        Assert.Equal(1, Jogador.bag[1].id);

        Clicar("DEMAIS!");
        // With 88, one below the price of 89, the offer button is no longer drawn, and a hold
        // where it was leaves the bag at two items.
        Jogador.Dinheiro = 88;
        Cmd("wait 0.1");
        Assert.Contains("\"Espada\"", Tela());
        Assert.DoesNotContain("NEGOCIAR", Tela());
        Cmd("hold 1470 835 1.2");
        Assert.Equal(2, Jogador.bag.Count);

        // Closing with X deactivates the shop and shows the joystick again.
        Clicar("X");
        Cmd("wait 0.1");
        Assert.False(Loja.Ativo);
        Assert.True(Achar<Joystick>().GetComponent<Image>().enabled);
    }

    [Fact]
    public void InventarioEquipaDesequipaERecicla()
    {
        Acampamento();
        // Adds an item with id 5 and power 7 and one with id 3 and power 4 to the bag; the camp
        // starts with a sword in the hand, as the model name shows.
        Jogador.getItemBag(BancoDados.GetItem(5, 7));
        Jogador.getItemBag(BancoDados.GetItem(3, 4));
        Cmd("key I", "wait 0.1");
        GameObject visualizador = Achar<Hud_Character>().CamViwer;
        Assert.True(visualizador.activeSelf);
        Assert.Equal("ModeloEspada(Clone)", visualizador.GetComponent<CustomPlayer>().MaoD.GetComponentInChildren<Sprite2D3D>().gameObject.name);

        // This point opens the details of the equipped weapon, whose texts, buttons and three stat
        // labels are all checked.
        Cmd("click 155 280", "wait 0.1");
        string tela = Tela();
        foreach (string t in new[] { "\"COMUM\"", "\"Espada\"", "\"10-20 de dano corpo a corpo.\"", "\"Uma espada de ferro simples.\"", "\"DESEQUIPAR\"", "\"RECICLAR\"", "\"Força\"", "\"Velocidade\"", "\"Área\"" })
            Assert.Contains(t, tela);

        // The first bag slot holds id 5; equipping it swaps it with the sword, which goes to
        // bag[0], and changes the hand model and the attack button's sprite.
        Cmd("click 795 250", "wait 0.1");
        Clicar("EQUIPAR");
        Cmd("wait 0.1");
        Assert.Equal(5, Jogador.arma.id);
        Assert.Equal(1, Jogador.bag[0].id);
        Assert.Equal(2, Jogador.Poder);
        Assert.Equal("ModeloMachado(Clone)", Jogador.GetComponent<CustomPlayer>().MaoD.GetComponentInChildren<Sprite2D3D>().gameObject.name);
        Assert.Same(Jogador.arma.icon, Achar<InputController>().virtualButtonAtack.animHit[1].GetComponent<Image>().sprite);

        // Equipping the armour in the second bag slot puts nothing back into the bag, so only the
        // sword (id 1) is left.
        Cmd("click 965 250", "wait 0.1");
        Clicar("EQUIPAR");
        Assert.Equal(3, Jogador.armadura.id);
        Assert.Equal(new[] { 1 }, Jogador.bag.Select(i => i.id));

        // The bow slot's details mention ammunition; unequipping sets its id to 0, appends id 2 to
        // the bag and hides the bow button's image.
        Cmd("wait 0.1", "click 575 280", "wait 0.1");
        Assert.Contains("\"Municao\"", Tela());
        Clicar("DESEQUIPAR");
        Assert.Equal(0, Jogador.arco.id);
        Assert.Equal(new[] { 1, 2 }, Jogador.bag.Select(i => i.id));
        Cmd("wait 0.1");
        Assert.False(Achar<InputController>().virtualButtonArco.animHit[1].GetComponent<Image>().enabled);

        // Recycling the sword in the first bag slot pays 50, giving 10049, and leaves only id 2.
        Cmd("click 795 250", "wait 0.1");
        Clicar("RECICLAR");
        Assert.Equal(9999 + 50, Jogador.Dinheiro);
        Assert.Equal(new[] { 2 }, Jogador.bag.Select(i => i.id));

        Cmd("wait 0.1");
        // The inventory closes with a lowercase x, turning off the viewer and enabling input
        // again.
        Clicar("x");
        Cmd("wait 0.1");
        Assert.False(visualizador.activeSelf);
        Assert.True(Achar<InputController>().enabled);
    }
}
