/*
 * A blacksmith shop panel. While Ativo is true, Update turns a held left click on the buy button
 * into a one-second hold that charges ValorCompra gold and calls Buy, which gives the player an
 * item. OnGUI draws either the offer page (aba 0) or the page for the item just received (aba 1).
 * Each frame that OnGUI draws the button, it saves the button's rectangle in ButtonPos, and Update
 * tests clicks against that rectangle. Buy copies the new item's data into the nested Item for the
 * result page. Ativar resets the page and sound, and UpdateLinguage loads the current language's
 * shop strings.
 */
using UnityEngine;

public class Hud_Loja : MonoBehaviour
{
	GUISkin skinGUI;
    Font[] fonts;
    public Texture[] icons;
    public Texture Template;
    public GameObject NPC;
    bool Comprando;
    float delayBuy;
    Rect ButtonPos;
    public AudioClip[] sounds;
    public PlayerController playerAtual;
    /// <summary>
    /// aba selects the page. 0 is the offer and 1 shows the item just bought. Buy sets it to 1, and
    /// Ativar or the result page's button sets it back to 0.
    /// </summary>
    int aba;

    public int ValorCompra = 89;

    AudioSource atualSound;
    public bool Ativo = false;
    /// <summary>
    /// OnGUI reads these strings by fixed index: 0 is the title, 1–2 the offer, 3–4 the button and
    /// 5–7 the result page. A language pack loaded through UpdateLinguage needs at least eight
    /// entries in this order.
    /// </summary>
    string[] Textos = new string[]
    { 
        "Ferreiro",//0
        "Equipamento" + System.Environment.NewLine + "aleatório",//1
        "Adquira um equipamento aleatório"+System.Environment.NewLine+ "apropriado para o seu nível.",//2
        "Negociar",//3
        "Segurar para confirmar",//4
        "Recebido",//5
        "Poder",//6
        "Demais!"//7
    };

    void Start()
    {
        skinGUI = Hud.thisComponent.skinGUI;
        fonts = Hud.thisComponent.fonts;

        // The hold-to-confirm sound is created once, parented to the shop and set to loop. Update
        // plays it when a hold starts. Releasing the button, completing the purchase or calling
        // Ativar stops it.
        atualSound = AudioController.New(sounds[1], NPC.transform.position, 1, false);
        atualSound.transform.parent = transform;
        atualSound.loop = true;
    }
    
    /// <summary>
    /// 0 means the random offer. Any value from 1 up selects a fixed entry of BancoDados Itens,
    /// which both the OnGUI preview and Buy use.
    /// </summary>
    int debugValue = 0; 
    void Update()
    {
        if (Ativo)
        {
            ///DEBUG
            if (Input.GetKeyDown(KeyCode.D))
            {
                // Steps forward and wraps past the last item back to 0; with 10 items, 9 becomes
                // 0.
                debugValue = (debugValue + 1) % BancoDados.thisComponent.Itens.Length;
            }
            if (Input.GetKeyDown(KeyCode.A))
            {
                debugValue--;
                // Stepping back from 0 wraps around to the last index.
                if(debugValue < 0)
                {
                    debugValue = BancoDados.thisComponent.Itens.Length - 1;
                }
            }

            if (Comprando)
            {
                delayBuy += Time.deltaTime;
                // The purchase completes once the hold passes one second. delayBuy also sets the
                // width of the yellow progress bar in OnGUI, which fills the whole button at 1.
                if (delayBuy > 1)
                {
                    delayBuy = 0;
                    Buy();
                }
                else if (!Input.GetKey(KeyCode.Mouse0))
                {
                    // Releasing the mouse before the second is up cancels the hold: progress goes
                    // back to 0 and the loop sound stops.
                    delayBuy = 0;
                    Comprando = false;
                    atualSound.Stop();
                }
            }
            else
            {
                // A hold starts only on the offer page, on a fresh press inside the last saved
                // ButtonPos, and with enough gold. The gold check is needed here because ButtonPos
                // keeps its old rectangle once OnGUI stops drawing the button.
                if (aba == 0 && Input.GetKeyDown(KeyCode.Mouse0) && Hud.CheckPress(ButtonPos) && playerAtual.Dinheiro >= ValorCompra)
                {
                    Comprando = true;
                    atualSound.Play();
                }
            }
        }
    }

    void Buy()
    {
        // Gold is taken before the item is built.
        playerAtual.Dinheiro -= ValorCompra;

        // With debugValue 0, the item type comes from BancoDados.GetRandArma; otherwise the
        // previewed entry is used.
        int type = debugValue < 1 ? BancoDados.GetRandArma() : debugValue;
        // Unity's integer Random.Range excludes its maximum. For Poder 10, Range(5, 13) gives 5 to
        // 12. For Poder 3, Range(-2, 6) gives -2 to 5, and the clamp raises anything below 1 to 1.
        int poder = Mathf.Clamp(Random.Range(playerAtual.Poder-5, playerAtual.Poder+3), 1, playerAtual.Poder+3);
        Debug.Log("Buy("+type+","+poder+")");
        BancoDados.itens newItem = BancoDados.GetItem(type, poder);
        // The result page reads these copied fields, not newItem.
        item.icon = newItem.icon.texture;
        item.poder = poder;
        item.nome = newItem.nome;
        item.descricao = newItem.descricao;
        playerAtual.getItemBag(newItem);
        delayBuy = 0;
        Comprando = false;
        atualSound.Stop();
        AudioController.New(sounds[2], NPC.transform.position, 1, true);
        // Switches to the result page on the next OnGUI call.
        aba = 1;
    }

    /// <summary>
    /// The greeting sound plays only when the shop opens. Opening or closing always stops the loop
    /// sound and returns to the offer page.
    /// </summary>
    public void Ativar(bool status)
    {
        if(status)
        {
            AudioController.New(sounds[0], NPC.transform.position, 1, true);
        }
        atualSound.Stop();
        Ativo = status;
        aba = 0;
    }
    /// <summary>
    /// Replaces Textos with the shop strings of the current Linguagem pack.
    /// </summary>
    public void UpdateLinguage()
    {
        Linguagem.idiomas idiomaAtual = Linguagem.GetText();
        Textos = idiomaAtual.Loja_Textos;
    }
    /// <summary>
    /// Display data of the last purchase, filled by Buy and shown on the result page.
    /// </summary>
    public class Item
    {
        public Texture icon;
        public int poder;
        public string nome;
        public string descricao;
    }
    public Item item = new Item();
    #region GUI
    void OnGUI()
    {
        if (Ativo)
        {
            // One hundredth of the screen height, computed with integer division, so a 1080-pixel
            // screen gives 10. All sizes below are multiples of this unit.
            float scaleRes = Screen.height / 100;
            int onePixel = (int)scaleRes;

            GUI.skin = skinGUI;
            GUI.skin.label.font = fonts[0];

            if (aba == 0)
            {
                int ouroAtual = playerAtual.Dinheiro;

                Rect pos = new Rect(onePixel * 2, onePixel * 2, onePixel * 12, onePixel * 6);
                GUI.skin.label.fontSize = (int)(5 * scaleRes);
                GUI.skin.label.font = fonts[0];
                Hud.ShowMoney(pos, icons[2], ouroAtual, onePixel*0.25f); 

                Vector2 sizeBox = new Vector2(onePixel * 76, onePixel * 90);
                // A 76×90-unit box placed 7 units from the right edge and centered vertically,
                // then raised 3 units.
                pos = new Rect(Screen.width - sizeBox.x - onePixel * 7, Screen.height / 2 - sizeBox.y / 2 - onePixel * 3, sizeBox.x, sizeBox.y);
                
                GUI.color = Color.black;
                GUI.Box(pos, "");
                GUI.color = Color.white;
                GUI.DrawTexture(new Rect(pos.x + onePixel * 8, pos.y, onePixel * 10, onePixel * 10), icons[0]);

                GUI.skin.label.alignment = TextAnchor.MiddleCenter;
                GUI.skin.label.fontSize = (int)(4 * scaleRes);
                // The close button calls SetAba(0) on a Hud_Character that must be on the same
                // GameObject.
                if (Hud.Button(new Rect(pos.x + pos.width - onePixel * 12, pos.y + onePixel * 5, onePixel * 7, onePixel * 7), "X", Color.white, 3, false))
                {
                    GetComponent<Hud_Character>().SetAba(0);
                }
                GUI.color = Color.yellow;
                GUI.Label(new Rect(pos.x , pos.y , pos.width , onePixel*10), Textos[0]);
                GUI.color = Color.white;

                // The random offer shows the generic icon and texts. Otherwise the selected
                // catalog entry is previewed.
                if (debugValue < 1)
                {
                    GUI.DrawTexture(new Rect(pos.x, pos.y + onePixel * 10, pos.width , onePixel * 30), icons[1], ScaleMode.ScaleToFit);
                    GUI.skin.label.fontSize = (int)(7 * scaleRes);
                    GUI.Label(new Rect(pos.x, pos.y + onePixel * 40, pos.width, onePixel * 13), Textos[1].ToUpper());
                    GUI.skin.label.fontSize = (int)(2.6f * scaleRes);
                    GUI.skin.label.font = fonts[1];
                    GUI.Label(new Rect(pos.x, pos.y + onePixel * 55, pos.width, onePixel * 10), Textos[2]);
                }
                else
                {
                    BancoDados.itens itemTest = BancoDados.thisComponent.Itens[debugValue];
                    // Entries without an icon show only their name and description.
                    if(itemTest.icon)
                    {
                        GUI.DrawTexture(new Rect(pos.x, pos.y + onePixel * 10, pos.width, onePixel * 30), itemTest.icon.texture, ScaleMode.ScaleToFit);
                    }

                    GUI.skin.label.fontSize = (int)(7 * scaleRes);
                    GUI.Label(new Rect(pos.x + onePixel * 4, pos.y + onePixel * 40, pos.width - onePixel * 8, onePixel * 13), itemTest.nome);
                    GUI.skin.label.fontSize = (int)(2.6f * scaleRes);
                    GUI.skin.label.font = fonts[1];
                    GUI.Label(new Rect(pos.x + onePixel * 4, pos.y + onePixel * 55, pos.width - onePixel * 8, onePixel * 10), itemTest.descricao);
                }
                // The buy button is inset 13 units from each side of the box and sits 73 units
                // below its top.
                pos = new Rect(pos.x + onePixel * 13, pos.y + onePixel * 73, pos.width - onePixel * 13 * 2, onePixel * 9);

                // When gold is short, the buy button and its hit area are not drawn.
                if (ouroAtual >= ValorCompra)
                {
                    // This is the only place ButtonPos is updated, so clicks are tested against
                    // the last frame in which the player could afford the item.
                    ButtonPos = pos;
                    Hud.Button(pos, "", Color.white, 0, false);

                    ///LOADING
                    if (delayBuy > 0.05f)
                    {
                        GUI.color = Color.yellow;
                        GUI.Box(new Rect(pos.x, pos.y, pos.width * delayBuy, pos.height), "");
                        GUI.color = Color.white;
                    }

                    GUI.skin.label.font = fonts[0];
                    GUI.skin.label.fontSize = (int)(4 * scaleRes);
                    GUI.skin.label.alignment = TextAnchor.LowerCenter;
                    // Labels are narrowed by 18 units to leave room for the price drawn at the
                    // button's right end.
                    Hud.LabelShadown(new Rect(pos.x, pos.y + onePixel, pos.width - onePixel * 18, pos.height / 2), Textos[3].ToUpper(), Color.white, onePixel * 0.2f);

                    GUI.skin.label.font = fonts[1];
                    GUI.skin.label.fontSize = (int)(2 * scaleRes);
                    GUI.skin.label.alignment = TextAnchor.UpperCenter;
                    GUI.Label(new Rect(pos.x, pos.y + pos.height / 2, pos.width - onePixel * 18, pos.height / 2), Textos[4]);

                    GUI.skin.label.fontSize = (int)(6 * scaleRes);
                    GUI.skin.label.font = fonts[0];
                    Hud.ShowMoney(new Rect(pos.x + pos.width - onePixel * 18, pos.y + onePixel * 1.5f, onePixel * 18, onePixel * 6), icons[2], ValorCompra, onePixel*0.25f);
                }
            }
            else
            {
                Vector2 sizeBox = new Vector2(onePixel * 76, onePixel * 100);
                Rect pos = new Rect(Screen.width / 2 - sizeBox.x / 2, Screen.height / 2 - sizeBox.y / 2, sizeBox.x, sizeBox.y);

                GUI.color = Color.black;
                GUI.Box(pos, "");
                
                GUI.skin.label.alignment = TextAnchor.UpperRight;
                GUI.skin.label.fontSize = (int)(5 * scaleRes);
                GUI.skin.label.font = fonts[0];
                GUI.color = Color.yellow;
                GUI.Label(new Rect(pos.x, pos.y + onePixel * 4, pos.width - onePixel * 5, onePixel * 10), Textos[5].ToUpper());
                GUI.color = Color.white;

                // The four textures are drawn back to front: two frame layers, then the item icon,
                // then icons[5] on top.
                GUI.DrawTexture(new Rect(pos.x, pos.y + onePixel * 10, pos.width , onePixel * 42), icons[3], ScaleMode.ScaleToFit);
                GUI.DrawTexture(new Rect(pos.x, pos.y + onePixel * 10, pos.width , onePixel * 42), icons[4], ScaleMode.ScaleToFit);
                GUI.DrawTexture(new Rect(pos.x, pos.y + onePixel * 18, pos.width , onePixel * 23), item.icon, ScaleMode.ScaleToFit);
                GUI.DrawTexture(new Rect(pos.x, pos.y + onePixel * 10, pos.width, onePixel * 42), icons[5], ScaleMode.ScaleToFit);

                GUI.skin.label.alignment = TextAnchor.MiddleCenter;
                GUI.skin.label.fontSize = (int)(3 * scaleRes);
                GUI.Label(new Rect(pos.x, pos.y + onePixel * 34, pos.width, onePixel * 5), Textos[6]);
                GUI.color = Color.black;
                GUI.skin.label.fontSize = (int)(7 * scaleRes);
                // The bought item's power is drawn in black under the "Poder" caption.
                GUI.Label(new Rect(pos.x, pos.y + onePixel * (34+4), pos.width, onePixel * 5), "" + item.poder);
                GUI.color = Color.white;

                GUI.skin.label.fontSize = (int)(6.5f * scaleRes);
                GUI.Label(new Rect(pos.x, pos.y + onePixel * 55, pos.width, onePixel * 8), item.nome);

                GUI.skin.label.font = fonts[1];
                GUI.skin.label.fontSize = (int)(3 * scaleRes);
                GUI.skin.label.alignment = TextAnchor.UpperCenter;
                GUI.Label(new Rect(pos.x + onePixel * 5, pos.y + onePixel * 63, pos.width - onePixel * 10, onePixel * 10), item.descricao);
                

                GUI.skin.label.alignment = TextAnchor.MiddleCenter;
                GUI.skin.label.fontSize = (int)(3 * scaleRes);
                GUI.skin.label.font = fonts[0];
                // Returns to the offer page so another purchase can be made.
                if (Hud.Button(new Rect(pos.x + pos.width / 2 - onePixel * 17 / 2, pos.y + pos.height - onePixel * 12, onePixel * 17, onePixel * 7), Textos[7].ToUpper(), Color.white, 0,true,scaleRes*0.5f))
                {
                    aba = 0;
                }
            }
        }
    }
    #endregion
}
