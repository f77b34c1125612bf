/*
 * Acts as the scene's catalogue of monsters, items, skins and arrows edited in the Inspector, and
 * as the start-up coordinator. Awake numbers every entry by its array index and builds the pools
 * of common equipment and artefacts that GetRandArma and GetRandArtefato draw from. It also strips
 * the HUD components the current scene does not use, migrates old saves, and then loads volume,
 * configuration and language. Other classes reach the data through the static thisComponent, so it
 * is usable only after this Awake has run. GetItem hands out copies of an item template with its
 * damage scaled by power.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using System;


public class BancoDados : MonoBehaviour
{
    /// <summary>
    /// Compared with the stored SaveVersion in Awake; a save older than this is passed to
    /// CreateBaseSave and restamped.
    /// </summary>
    public static float GameVersion = 1.4f;

    //monstros
    [Serializable]
    public class monstros
    {
        public string nome;
        /// <summary>
        /// Filled by Awake with the entry's index in Monstros.
        /// </summary>
        [HideInInspector]
        public int id;

        public int vida;
        public int dano;
        public GameObject prefab;
    }
    public monstros[] Monstros;


    //itens
    [Serializable]
    public class itens
    {
        public string nome;
        [HideInInspector]
        public int id;

        public Sprite icon;

        [TextArea]
        public string descricao;
        public enum raridade { Comum, Raro, Unico}
        public raridade Raridade;


        public int Poder;
        public enum typeItem{ Arma,Arco,Armadura,Artefato}
        public typeItem TipoItem;
        public int valor;

        public GameObject prefabHandD;
        public GameObject prefabHandE;

        [Serializable]
        public class ArmaStatus
        {
            public Vector2Int ArmaDano;
            /// <summary>
            /// Filled by GetItem with the template's unscaled minimum damage.
            /// </summary>
            [HideInInspector]
            public float ArmaPower;

            public float ArmaSpeed;
            public float ArmaArea;
            public float extraDropEsmeralds;
            public AudioClip[] HitSound;
            public AudioClip[] failHitSound;
            public int coletaAlma;
            [Serializable]
            public class combo
            {
                public float AngleHit = 45;
                public enum comboType { HorizontalD,HorizontalE,Estocada,Vortice, Esmagada,VerticalD, VerticalE }
                public comboType Combo;
                public bool danoTotal;
            }
            public combo[] Combo;
        }
        public ArmaStatus armaStatus;
        [Serializable]
        public class ArcoStatus
        {
            public int MunicaoPack;
            public AudioClip[] Carregar;
            public AudioClip[] Especial;
        }
        public ArcoStatus arcoStatus;
        [Serializable]
        public class ArmaduraStatus
        {
            public int ArmaduraBonusVida;
            public float ArmaduraReviveOnDeath;
            public float ArmaduraMeleeSpeed;
        }
        public ArmaduraStatus armaduraStatus;


        [Header("Encantamentos")]
        public int pointEncantamento;


        [Serializable]
        public class ArtefatoStatus
        {
            [TextArea]
            public string comentario;
            public float Cooldown;
            public enum efectoHit { Dano,Stun,Spawn}
            public efectoHit Efeito;
            public GameObject prefabSpawn;
            public float EfeitoDuracao;
            public Vector2Int EfeitoDano;
        }
        public ArtefatoStatus artefatoStatus;
    }
    public itens[] Itens;

    /// <summary>
    /// Returns a new item built from template Itens[id]. Scalar fields and the status sub-objects
    /// are fresh, but arrays (sounds, combos) and asset references are the same objects as the
    /// template's, so editing their contents affects every copy.
    /// </summary>
    public static itens GetItem(int id, int newPoder = 1)
    {
        itens newItem = new itens();
        itens fonte = thisComponent.Itens[id];
        newItem.nome = fonte.nome;
        newItem.id = id;
        newItem.icon = fonte.icon;
        newItem.descricao = fonte.descricao;
        newItem.Raridade = fonte.Raridade;
        newItem.Poder = Mathf.Clamp(newPoder, 1, 99);
        newItem.TipoItem = fonte.TipoItem;
        newItem.valor = fonte.valor;
        newItem.prefabHandD = fonte.prefabHandD;
        newItem.prefabHandE = fonte.prefabHandE;



        newItem.armaStatus = new itens.ArmaStatus();


        newItem.armaStatus.ArmaPower = fonte.armaStatus.ArmaDano.x;
        // Damage grows by e^(0.0438·newPoder) above power 1 and is truncated to int: power 10
        // gives a factor of about 1.55, so a (10, 20) template becomes (15, 30).
        if (newPoder > 1)
        {
            float danoAdd = Mathf.Exp(0.0438f * newPoder);
            newItem.armaStatus.ArmaDano = new Vector2Int((int)(fonte.armaStatus.ArmaDano.x * danoAdd), (int)(fonte.armaStatus.ArmaDano.y * danoAdd));
        }
        else
        {
            newItem.armaStatus.ArmaDano = fonte.armaStatus.ArmaDano;
        }
          



        newItem.armaStatus.ArmaSpeed = fonte.armaStatus.ArmaSpeed;
        newItem.armaStatus.ArmaArea = fonte.armaStatus.ArmaArea;

        newItem.armaStatus.extraDropEsmeralds = fonte.armaStatus.extraDropEsmeralds;
        newItem.armaStatus.HitSound = fonte.armaStatus.HitSound;
        newItem.armaStatus.failHitSound = fonte.armaStatus.failHitSound;

        newItem.armaStatus.coletaAlma = fonte.armaStatus.coletaAlma;
        newItem.armaStatus.Combo =  fonte.armaStatus.Combo;

        newItem.arcoStatus = new itens.ArcoStatus();
        newItem.arcoStatus.MunicaoPack = fonte.arcoStatus.MunicaoPack;
        newItem.arcoStatus.Carregar = fonte.arcoStatus.Carregar;
        newItem.arcoStatus.Especial = fonte.arcoStatus.Especial;


        newItem.artefatoStatus = new itens.ArtefatoStatus();
        newItem.artefatoStatus.comentario = fonte.artefatoStatus.comentario;
        newItem.artefatoStatus.Cooldown = fonte.artefatoStatus.Cooldown;
        newItem.artefatoStatus.Efeito = fonte.artefatoStatus.Efeito;
        newItem.artefatoStatus.prefabSpawn = fonte.artefatoStatus.prefabSpawn;
        newItem.artefatoStatus.EfeitoDuracao = fonte.artefatoStatus.EfeitoDuracao;
        newItem.artefatoStatus.EfeitoDano = fonte.artefatoStatus.EfeitoDano;

        newItem.armaduraStatus = new itens.ArmaduraStatus();
        newItem.armaduraStatus.ArmaduraBonusVida = fonte.armaduraStatus.ArmaduraBonusVida;
        newItem.armaduraStatus.ArmaduraReviveOnDeath = fonte.armaduraStatus.ArmaduraReviveOnDeath;
        newItem.armaduraStatus.ArmaduraMeleeSpeed = fonte.armaduraStatus.ArmaduraMeleeSpeed;
        newItem.pointEncantamento = fonte.pointEncantamento;




        return newItem;
    }


    //skins
    [Serializable]
    public class Skin
    {
        [HideInInspector]
        public int id;
        public Texture Icon;
        public Texture textura;
        public int typeOlho;
        public int alturaOlho;
        public Color32 corOlho;
        public enum tipoSkin { Custom, Youtubers,Parceiros,Games,Outros}
        public tipoSkin Grupo;
        public bool HideOlhoD;
        public bool HideOlhoE;
    }
    public Skin[] skin;


    //flechas
    [Serializable]
    public class Flecha
    {
        public string nome;
        public int quantidade;
        public Texture icon;
        public GameObject prefab;
        public int dano;
        public AudioClip[] Disparo;
    }
    public Flecha[] flecha;



    public static BancoDados thisComponent;
    List<int> idArmas;
    List<int> idArtefatos;
    /// <summary>
    /// Order matters here. Indices and pools come first. thisComponent is set before LoadVolume
    /// because UpdateVolume reaches the mixer through it. The save migration runs before volumes
    /// are read, so a fresh install loads the defaults written by CreateBaseSave rather than zeros.
    /// </summary>
    private void Awake()
    {
        idArmas = new List<int>();
        idArtefatos = new List<int>();

        for (int i = 0; i < Itens.Length; i++)
        {
            // Ids equal array positions, so Itens[id] in GetItem and UpdateLinguage finds the same
            // entry.
            Itens[i].id = i;
            // Random equipment pool: Arma, Arco or Armadura (the types before Artefato, the
            // equipment slots) with a name longer than one character and Comum rarity.
            if ((Itens[i].TipoItem < itens.typeItem.Artefato) && (Itens[i].nome.Length>1) && (Itens[i].Raridade == itens.raridade.Comum))
            {
                idArmas.Add(i);
            }
            else
            {
                // Only common artefacts with a real name enter the artefact pool; rare and unique
                // items of any type stay out of both pools.
                if (Itens[i].TipoItem == itens.typeItem.Artefato && (Itens[i].nome.Length > 1) && (Itens[i].Raridade == itens.raridade.Comum))
                {
                    idArtefatos.Add(i);
                }
            }
        }

        for (int i = 0; i < skin.Length; i++)
        {
            skin[i].id = i;
        }

        for (int i = 0; i < Monstros.Length; i++)
        {
            Monstros[i].id = i;
        }

        Scene actScene = SceneManager.GetActiveScene();
        thisComponent = this;
        // The title scene and the loading screen have no gameplay HUD, input or shop, so those
        // components are removed.
        if (actScene.name == "Inicio" || GetComponent<LoadingScreenControl>())
        {
            Destroy(GetComponent<Hud_Character>());
            Destroy(GetComponent<InputController>());
            Destroy(GetComponent<Hud_Loja>());
        }

        // Every scene except the title, plus the loading screen, drops the main menu; only a
        // gameplay scene then calls LoadPlayer(0) on the Hud_Character player selection.
        if (actScene.name != "Inicio" || GetComponent<LoadingScreenControl>())
        {
            Destroy(GetComponent<Hud_MenuPrincipal>());
            if (!GetComponent<LoadingScreenControl>())
            {
                GetComponent<Hud_Character>().PlayerSelection.GetComponent<CustomPlayer>().LoadPlayer(0);

            }
        }
        // PlayerPrefs returns 0 for a missing key, so a first launch counts as the oldest save and
        // gets the defaults.
        float saveVersion = PlayerPrefs.GetFloat("SaveVersion");
        if (saveVersion < GameVersion)
        {
            CreateBaseSave(saveVersion);
            Debug.Log("update save");
        }
        AudioController.LoadVolume(true);
        Configuration.LoadConfig(true);
        GetComponent<Linguagem>().SetAwake();
        Linguagem.UpdateIdioma();
        

    }

    /// <summary>
    /// Replaces item names, descriptions and artefact comments with the current language's pack.
    /// The pack text is split on '$' and the first segment is skipped; segment i feeds Itens[i] as
    /// name;description;comment, and extra fields or segments are ignored. For "$Sword;A blade$Bow"
    /// with at least three items, item 1 becomes Sword with description A blade, item 2 only gets
    /// the name Bow, and item 0 is never renamed.
    /// </summary>
    public void UpdateLinguage()
    {
        string[] info = GetComponent<Linguagem>().Idiomas[Linguagem.atualLinguagem].PacoteItens.text.Split('$');

        for (int i = 1, len = (info.Length > thisComponent.Itens.Length) ? thisComponent.Itens.Length : info.Length; i < len; i++)
        {
            string[] atributo = info[i].Split(';');
            if (atributo.Length > 0)
                thisComponent.Itens[i].nome = atributo[0];

            if (atributo.Length > 1)
                thisComponent.Itens[i].descricao = atributo[1];

            if (atributo.Length > 2)
                thisComponent.Itens[i].artefatoStatus.comentario = atributo[2];
        }
    }




    
    /// <summary>
    /// Writes default settings for saves older than 1.4: full volumes, the detected language, and
    /// graphics and effect flags. It always stamps the current GameVersion, so Awake calls it only
    /// once per version upgrade.
    /// </summary>
    void CreateBaseSave(  float saveVersion)
    {
        if (saveVersion < 1.4)
        {
            PlayerPrefs.SetFloat("Conf_VolumeMaster", 1);
            PlayerPrefs.SetFloat("Conf_VolumeSons", 1);
            PlayerPrefs.SetFloat("Conf_VolumeMusica", 1);
            PlayerPrefs.SetInt("Conf_Language", Linguagem.AutoGetValue());
            PlayerPrefs.SetInt("Conf_Graficos", 1);
            PlayerPrefs.SetInt("Conf_PosProcessamento", 0);
            PlayerPrefs.SetInt("Conf_OcusionAmbiente", 0);
            PlayerPrefs.SetInt("Conf_Shadown", 1);
            PlayerPrefs.SetInt("Conf_Detain", 1);

        }

        PlayerPrefs.SetFloat("SaveVersion", GameVersion);
    }


    /// <summary>
    /// Picks a uniform index into the common-equipment pool: a value in [0, n·100) taken mod n
    /// lands on each of the n entries exactly 100 times; with 3 entries, 0–299 mod 3. An empty pool
    /// makes the modulo divide by zero and throw.
    /// </summary>
    public static int GetRandArma()
    {
        int MaxWeight = thisComponent.idArmas.Count;
        int rand = UnityEngine.Random.Range(0, MaxWeight * 100) % MaxWeight;
        return thisComponent.idArmas[rand];
    }
    /// <summary>
    /// Same draw over the common-artefact pool.
    /// </summary>
    public static int GetRandArtefato()
    {
        int MaxWeight = thisComponent.idArtefatos.Count;
        int rand = UnityEngine.Random.Range(0, MaxWeight * 100) % MaxWeight;
        return thisComponent.idArtefatos[rand];
    }

    

}
