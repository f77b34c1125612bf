/*
 * Runs the player character: equipment and bag, melee combos, bow shots, artifact and potion
 * cooldowns, health, a hit flash and camera-relative movement. Start calls StartPlayer, which
 * equips starting items, fills the first ammo stack and then calls RefleshEquip. RefleshEquip must
 * run after any equipment change, because it copies weapon speeds, arrow damage and artifact
 * cooldowns into the combat fields. Each frame, Update runs either the bow or the melee routine,
 * counts down cooldowns and advances the flash. Input methods only set flags, and the per-frame
 * routines act on them.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayerController : MonoBehaviour
{
    private GameObject cameraMain;
    private CharacterController CC;
    public Animator Anim;
    private GameObject eixoRot;

    public AudioClip PoteSound;

    public Renderer[] meshs;

    [Header("Status")]
    public float VidaAtual;
    [HideInInspector]
    public float Vida;
    private float VidaBase = 100f;

    public int Almas;//Feitiços
    public int Dinheiro;//Comprar itens na loja
    public int Poder = 1;//Nivel para seu ataque
    [HideInInspector]
    public int PontoEncantamento;

    [Header("Combate Arma")]
    public float atackDelay;
    private bool atacando;
    private int atackCount;
    private float delayAtack;
    private bool pressArma;

    [Header("Combate Arco")]
    public List<BancoDados.Flecha> municoes;
    private float atackDelayBow;
    private float delayAtackBow;
    private bool arcoAtack;
    private bool pressArco;

    //Artefato Status
    [Header("Artefato")]
    public float[] ArtefatosDelay = new float[3];
    public float[] ArtefatosDelayAtual = new float[3];

    //Pocao
    [HideInInspector]
    public float PoteDelayAtual;
    [HideInInspector]
    public float PoteDelay;

    //Itens
    public List<BancoDados.itens> bag;

    public BancoDados.itens arma;
    public BancoDados.itens armadura;
    public BancoDados.itens arco;

    public BancoDados.itens[] artefato = new BancoDados.itens[3];

    #region Start

    public void StartPlayer()
    {
        //Item Inicio
        arma = BancoDados.GetItem(1, 1);
        armadura = BancoDados.GetItem(0, 1);
        arco = BancoDados.GetItem(2, 1);

        municoes = new List<BancoDados.Flecha>();
        municoes.Add(BancoDados.thisComponent.flecha[1]);
        municoes[0].quantidade = arco.arcoStatus.MunicaoPack;


        for (int i = 0; i < 3; i++)
            artefato[i] = BancoDados.GetItem(0, 1);

        Dinheiro = 9999;


        // This must come after the ammo list exists, since RefleshEquip writes arrow damage into
        // municoes[0].
        RefleshEquip();

        NewBlink();
        GetComponent<CustomPlayer>().LoadPlayer(0);
    }
    #endregion

    public void getItemBag(BancoDados.itens newItem)
    {
        bag.Add(newItem);
    }
    /// <summary>
    /// Swaps the bag item at index value with the equipped weapon, bow or armour of the same type.
    /// If the old item has id 0 or less, the bag entry is removed instead of swapped. A negative
    /// index changes nothing but still refreshes.
    /// </summary>
    public void equipar(int value)
    {
        if (value > -1)
        {
            if (bag[value].TipoItem == BancoDados.itens.typeItem.Arma)
            {
                BancoDados.itens Temp = arma;
                arma = bag[value];

                if (Temp.id > 0)
                    bag[value] = Temp;
                else
                    bag.RemoveAt(value);

            }
            else if (bag[value].TipoItem == BancoDados.itens.typeItem.Arco)
            {
                BancoDados.itens Temp = arco;
                arco =  bag[value];

                if (Temp.id > 0)
                    bag[value] = Temp;
                else
                    bag.RemoveAt(value);

            }
            else if (bag[value].TipoItem == BancoDados.itens.typeItem.Armadura)
            {
                BancoDados.itens Temp = armadura;
                armadura =  bag[value];

                if (Temp.id > 0)
                    bag[value] = Temp;
                else
                    bag.RemoveAt(value);
            }
        }
        RefleshEquip();

    }
    /// <summary>
    /// Slot codes: -2 bow, -3 armour, -4 weapon, and -5, -6, -7 for artifact slots 2, 1 and 0. The
    /// removed item goes to the bag, and Itens[0] fills the slot.
    /// </summary>
    public void desequipar(int value)
    {
        if (value == -2)
        {
            bag.Add(arco);
            arco = BancoDados.thisComponent.Itens[0];
        }
        else if (value == -3)
        {
            bag.Add(armadura);
            armadura = BancoDados.thisComponent.Itens[0];
        }
        else if (value == -4)
        {
            bag.Add(arma);
            arma = BancoDados.thisComponent.Itens[0];
        }
        else if (value < -4)
        {
            // value + 7 maps the code to a slot, e.g. -5 + 7 = 2.
            bag.Add(artefato[value + 7]);
            artefato[value + 7] = BancoDados.thisComponent.Itens[0];
        }
        RefleshEquip();
    }

    /// <summary>
    /// Takes the same codes as desequipar, plus a non-negative bag index. The item's valor is added
    /// to Dinheiro.
    /// </summary>
    public void venderItem(int value)
    {
        if (value > -1)
        {
            Dinheiro += bag[value].valor;
            bag.RemoveAt(value);
        }
        else if (value == -2)
        {
            Dinheiro += arco.valor;
            arco = BancoDados.thisComponent.Itens[0];
        }
        else if (value == -3)
        {
            Dinheiro += armadura.valor;
            armadura = BancoDados.thisComponent.Itens[0];
        }
        else if (value == -4)
        {
            Dinheiro += arma.valor;
            arma = BancoDados.thisComponent.Itens[0];
        }
        else if (value < -4)
        {
            Dinheiro += artefato[value + 7].valor;
            artefato[value + 7] = BancoDados.thisComponent.Itens[0];
        }
    }

    public void RefleshEquip()
    {

        // Resetting both timers to the full delay means a fresh equip cannot attack at once.
        atackDelay = arma.armaStatus.ArmaSpeed;
        atackDelayBow = arco.armaStatus.ArmaSpeed;

        delayAtack = atackDelay;
        delayAtackBow = atackDelayBow;

        municoes[0].dano = arco.armaStatus.ArmaDano.x;



        GetComponent<CustomPlayer>().SetEquip(arma);


        for (int i = 0; i < 3; i++)
            ArtefatosDelay[i] = ArtefatosDelayAtual[i] = artefato[i].artefatoStatus.Cooldown;

        Hud_Character.thisComponent.UpdateGUI();

        // Integer average of the six equipped items' Poder, limited to 1..99. For example, a sum
        // of 13 gives 13 / 6 = 2.
        Poder = Mathf.Clamp((arma.Poder + arco.Poder + armadura.Poder + artefato[0].Poder + artefato[1].Poder + artefato[2].Poder) / 6, 1, 99);
        // The combo restarts at its first step because the new weapon may have a different combo
        // length.
        atackCount = 0;
    }

    float deltaTime;
    #region Funcoes Padrao
    private void Awake()
    {
        CC = GetComponent<CharacterController>();

        cameraMain = Camera.main.gameObject;

        eixoRot = Anim.gameObject;


        Vida = VidaAtual = VidaBase;

        // These placeholder cooldowns are overwritten by RefleshEquip when Start runs.
        ArtefatosDelay = new float[] { 1, 1, 1 };
        // The potion counter begins at 0 and drops below zero on the first frame, so the first
        // potion is ready at once.
        PoteDelay = 45f;
    }

    private void Start()
    {
        StartPlayer();
    }
    private void Update()
    {
        deltaTime = Time.deltaTime;

        // Bow mode and melee are exclusive: while the bow is drawn, melee timing does not advance.
        if (arcoAtack) ArcoAtack();
        else Atack();

        Artefato();

        Blinking();
    }

    bool blink;
    float delayBlink;

    float speedBlink = .1f;

    /// <summary>
    /// Ramps the shared emission colour over speedBlink seconds. Then it sets white and turns off
    /// the emission keyword.
    /// </summary>
    private void Blinking()
    {
        if (blink)
        {
            if (delayBlink > 0)
            {
                delayBlink -= Time.deltaTime;
                // value rises as time runs out: delayBlink 0.1 gives 0, 0.05 gives 127, and 0
                // gives 255.
                byte value = (byte)Mathf.Min(255, 255 - (255 * (delayBlink / speedBlink)));

                Color32 emission = new Color32(value, value, value, value);



                meshs[0].material.SetColor("_EmissionColor", emission);
                meshs[0].UpdateGIMaterials();
                // Every renderer is given the first renderer's material so all parts flash
                // together.
                for (int i = 1; i < meshs.Length; i++)
                    meshs[i].material = meshs[0].material;

            }
            else
            {
                blink = false;

         
                meshs[0].material.SetColor("_EmissionColor", Color.white);
                meshs[0].material.DisableKeyword("_EMISSION");

  

                meshs[0].UpdateGIMaterials();
                for (int i = 1; i < meshs.Length; i++)
                    meshs[i].material = meshs[0].material;


            }
        }
    }
    /// <summary>
    /// Switches on white emission and starts the speedBlink countdown that Blinking runs down.
    /// </summary>
    private void NewBlink()
    {
        // With no renderers there is no flash and Blinking does nothing.
        blink = meshs.Length > 0;

        if(blink) {

      
            meshs[0].material.SetColor("_EmissionColor", Color.white);
            meshs[0].material.EnableKeyword("_EMISSION");

            meshs[0].UpdateGIMaterials();
            for (int i = 1; i < meshs.Length; i++)
                meshs[i].material = meshs[0].material;

            delayBlink = speedBlink;

        }

    }

    #endregion
    private void Artefato()
    {
        // Timers keep falling below zero without a floor; readiness is only checked as "less than
        // zero".
        for (int i = 0; i < 3; i++)
            ArtefatosDelayAtual[i] -= deltaTime;

        PoteDelayAtual -= deltaTime;
    }
    /// <summary>
    /// Only restarts the cooldown of slot cont when it is ready; the artifact's effect is handled
    /// elsewhere.
    /// </summary>
    public void ArtefatoActive(int cont)
    {
        if (ArtefatosDelayAtual[cont] < 0)
            ArtefatosDelayAtual[cont] = ArtefatosDelay[cont];
    }
    public void PoteActive()
    {
        if (PoteDelayAtual < 0)
        {
            // Heals 60, capped at the maximum Vida.
            VidaAtual = Mathf.Clamp(VidaAtual + 60, 0, Vida);
            PoteDelayAtual = PoteDelay;

            AudioController.New(PoteSound, transform.position);

        }
    }
    void Atack()
    {
        // The timer runs every frame, so a held button attacks again as soon as atackDelay has
        // passed.
        delayAtack -= deltaTime;


        // An id of 0 or less means no weapon, so nothing happens.
        if (pressArma && delayAtack < 0 && !arcoAtack && arma.id > 0)
        {


            // force turns the player to face the input even mid-attack, and motion false means
            // only gravity moves the body.
            UpdateRot(false, true);
            Anim.SetTrigger("StartAtack");



            // atackCount picks the current combo step.
            BancoDados.itens.ArmaStatus.combo Attack = arma.armaStatus.Combo[atackCount];


            // Damage is ArmaDano.y for a step marked danoTotal, otherwise ArmaDano.x. The hit
            // sound plays if any monster was struck, else the miss sound; Random.Range(0, 100) %
            // Length picks the clip.
            AudioController.New(AplicarAtack((Attack.danoTotal ? arma.armaStatus.ArmaDano.y : arma.armaStatus.ArmaDano.x), Attack.AngleHit)? arma.armaStatus.HitSound[Random.Range(0, 100) % arma.armaStatus.HitSound.Length] : arma.armaStatus.failHitSound[Random.Range(0, 100) % arma.armaStatus.failHitSound.Length], transform.position);

            atacando = true;
            Anim.SetBool("atacando", atacando);
            Anim.SetInteger("AtackCont", (int)Attack.Combo);
            // Animation speed scales inversely with the delay: 0.5 s gives 0.5, and 0.25 s gives
            // 1.
            Anim.SetFloat("AtackSpeed", .25f / atackDelay);

            // Wraps around the combo: with 3 steps the order is 0, 1, 2, 0.
            atackCount = (atackCount + 1) % arma.armaStatus.Combo.Length;
            delayAtack = atackDelay;
            delayAtackBow = atackDelayBow;
        }
        else if (!pressArma && atacando && delayAtack < 0)
        {
            atacando = false;
            Anim.SetBool("atacando", atacando);
        }
    }


    public void Dead()
    {
        VidaAtual = VidaBase;
    }

    /// <summary>
    /// Zero or negative damage is ignored. A hit that leaves less than 1 health calls Dead, which
    /// restores full health, and every hit starts the flash.
    /// </summary>
    public void AplicHit(int dano)
    {
        if (dano > 0)
        {
            VidaAtual -= dano;

            if (VidaAtual < 1)
                Dead();

            NewBlink();
        }
    }
    public void AtackPress(bool status)
    {
        pressArma = status;
    }
    public void BowPress(bool status)
    {
        // Drawing needs the button held, a bow with id above 0 and arrows left in the last stack,
        // which is the one fired from.
        pressArco = status && municoes[municoes.Count - 1].quantidade > 0 && arco.id > 0;

        if (pressArco)
        {
            GetComponent<CustomPlayer>().SetEquip(arco);
            arcoAtack = true;
            Anim.SetBool("ArcoAtaque", arcoAtack);

            AudioController.New(arco.arcoStatus.Carregar[Random.Range(0,100) % arco.arcoStatus.Carregar.Length], transform.position);
        }

        Anim.SetBool("atacando", false);
        // Any press or release cancels the melee pose and restarts the melee timer.
        delayAtack = atackDelay;

    }
    void ArcoAtack()
    {
        delayAtackBow -= deltaTime;

        // The arrow is released when the button is let go after the draw delay.
        if (delayAtackBow < 0 && !pressArco)
        {
            GetComponent<CustomPlayer>().SetEquip(arma);

            arcoAtack = false;
            Anim.SetBool("ArcoAtaque", arcoAtack);
            delayAtackBow = atackDelayBow;
            BancoDados.Flecha municaoAtual = municoes[municoes.Count - 1];
            GameObject novaFlecha = Instantiate(municaoAtual.prefab, transform.position, transform.rotation);

            // The arrow faces the way the model is turned, not the root transform.
            novaFlecha.transform.rotation = eixoRot.transform.rotation;
            novaFlecha.transform.position = transform.position;

            novaFlecha.GetComponent<Projetil>().StartDispare(gameObject, municaoAtual.dano);

            AudioController.New(municaoAtual.Disparo[Random.Range(0, 100) % municaoAtual.Disparo.Length], transform.position);

            municaoAtual.quantidade--;

            // An empty stack is dropped only while others remain, so the first stack stays even at
            // zero, and BowPress then refuses to draw.
            if (municaoAtual.quantidade < 1 && municoes.Count > 1)
                municoes.RemoveAt(municoes.Count - 1);
            else
                municoes[municoes.Count - 1] = municaoAtual;
        }
    }

    /// <summary>
    /// Finds colliders within ArmaArea of the player, using a cast of zero length. It damages each
    /// MonstroController whose flattened direction is within angleHit degrees of the model's
    /// facing. It returns true if at least one monster was damaged.
    /// </summary>
    private bool AplicarAtack(int dano, float angleHit)
    {
        bool conseguiu = false;

        RaycastHit[] hitCount = Physics.SphereCastAll(transform.position, arma.armaStatus.ArmaArea, transform.forward, 0);

        for (int i = 0; i < hitCount.Length; i++)
        {
            GameObject Hitado = hitCount[i].transform.gameObject;
            if (Hitado.GetComponent<MonstroController>())
            {

                Vector3 diference = Hitado.transform.position - transform.position;
                // Height is ignored so targets above or below still count when in front.
                diference.y = 0;

                if (Vector3.Angle(diference, eixoRot.transform.forward) < angleHit)
                {
                    Hitado.GetComponent<MonstroController>().AplicHit(dano);
                    conseguiu = true;
                }
            }

        }
        return conseguiu;
    }

    Vector3 baseMotion;
    float animMotion;
    Vector3 InputMov;
    public float MoveSpeed = 1;

    /// <summary>
    /// Uses InputMov, set by Move, to turn the model and move the CharacterController. Gravity is
    /// applied every call, and the walking part is added only when motion is true and the bow is
    /// not drawn.
    /// </summary>
    public void UpdateRot(bool motion, bool force)
    {
        // Dividing by 3 means input below 0.3 magnitude (MoveMotion 0.1) counts as standing still.
        float MoveMotion = InputMov.magnitude / 3;
        float MoveSpeed_Final = MoveMotion * MoveSpeed;


        // A fixed 10 units per second downward, not an accelerating fall.
        Vector3 Gravity = -Vector3.up * deltaTime * 10f;






        if (MoveMotion > .1f && (!atacando || force))
        {
            baseMotion = transform.position + (InputMov.normalized * .1f);

            RaycastHit hit;


            bool fall = true;

            // Probes 3 units down from a point 0.1 ahead. Ground on layer 9 stops movement and
            // skips turning, which also avoids a zero look direction.
            if (Physics.Raycast(baseMotion, -Vector3.up, out hit, 3f))
            {
                if (hit.transform.gameObject.layer == 9)
                {
                    InputMov = Vector3.zero;
                    MoveSpeed_Final = 0;
                    fall = false;
                }
                
            }
            if (fall)
                eixoRot.transform.rotation = Quaternion.LookRotation(InputMov, eixoRot.transform.up);
            

            // Input over length 1 is normalised so diagonals are not faster, then scaled by
            // MoveSpeed.
            InputMov = (InputMov.magnitude < 1? InputMov : InputMov.normalized) * MoveSpeed;

            if (!arcoAtack && motion)
                Gravity += InputMov * deltaTime;
        }
        else
        {
            MoveSpeed_Final = 0;
            baseMotion = transform.position;

        }

        CC.Move(Gravity);

        // The animation speed eases toward the target at 5 units per second, avoiding sudden blend
        // jumps.
        animMotion = Mathf.MoveTowards(animMotion, MoveSpeed_Final, deltaTime * 5);

        Anim.SetFloat("Velocidade", animMotion);

    }

    public void Move(Vector2 Direction)
    {

        Vector3 CamFor = cameraMain.transform.forward;
        // Forward is flattened and normalised so a tilted camera does not slow forward movement.
        CamFor = new Vector3(CamFor.x, 0, CamFor.z).normalized;
        InputMov = cameraMain.transform.right * Direction.x + CamFor * Direction.y;

        UpdateRot (true,false);

    }
}
