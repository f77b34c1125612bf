/*
 * Stores per-language packs and loads their interface text. SetAwake splits each PacoteInterface
 * on '$' into pages and passes each page through SplitText to get the string arrays used by the
 * HUD classes. UpdateIdioma reads atualLinguagem from the PlayerPrefs key "Conf_Language" and asks
 * BancoDados and the HUD components on its GameObject to reload their strings. GetText returns the
 * pack selected by atualLinguagem. It needs SetAwake to have run first, and UpdateIdioma too,
 * since the index starts at -1.
 */
using System.Collections.Generic;
using UnityEngine;

public class Linguagem : MonoBehaviour
{
    /// <summary>
    /// Stays -1 until UpdateIdioma runs. GetText uses it directly as an array index.
    /// </summary>
    public static int atualLinguagem = -1;

    [System.Serializable]
	public class idiomas
    {
		public string nome;
		public Texture icon;
		public	TextAsset PacoteInterface;
		public TextAsset PacoteItens;

		[HideInInspector] public string[] Principal_Textos;
		[HideInInspector] public string[] Principal_Opcoes;
		[HideInInspector] public string[] Menu_Title;
		[HideInInspector] public string[] Menu_Texto;
		[HideInInspector] public string[] Menu_TextoGame;
		[HideInInspector] public string[] Menu_TextoAudio;
		[HideInInspector] public string[] Menu_TextoQualidade;
		[HideInInspector] public string[] Menu_TextoGraficos;
		[HideInInspector] public string[] Loja_Textos;
		[HideInInspector] public string[] Character_Raridade;
		[HideInInspector] public string[] Character_Textos;
    }

	public idiomas[] Idiomas;
    public void SetAwake()
    {
		for(int i = 0; i < Idiomas.Length; i++)
        {
            // Page 0 is skipped. Each pack needs at least twelve '$'-separated pages, and page 11
            // is the last one read.
            string[] Paginas = Idiomas[i].PacoteInterface.text.Split('$');
            ////Pagina 0 - Change Log and Versão
            Idiomas[i].Principal_Textos = SplitText(Paginas[1 ]); ////Pagina 1 - Texto Principais
            Idiomas[i].Principal_Opcoes = SplitText(Paginas[2 ]); ////Pagina 2 - Opoçoes de Texto Principais
            Idiomas[i].Menu_Title	= SplitText(Paginas[3 ]); ////Pagina 3 - Menu | Title 
            Idiomas[i].Menu_Texto	= SplitText(Paginas[4 ]); ////Pagina 4 - Menu | Texto - Game, Vídeo, Audio
            Idiomas[i].Menu_TextoGame		= SplitText(Paginas[5]);
            Idiomas[i].Menu_TextoAudio		= SplitText(Paginas[6]);
            Idiomas[i].Menu_TextoQualidade	= SplitText(Paginas[7]);
            Idiomas[i].Menu_TextoGraficos	= SplitText(Paginas[8 ]);
            Idiomas[i].Loja_Textos			= SplitText(Paginas[9 ]);
			Idiomas[i].Character_Raridade	= SplitText(Paginas[10]);
            Idiomas[i].Character_Textos		= SplitText(Paginas[11]);
        }
    }
    public string[] SplitText(string texto)
    {
		// Entries are separated by ';', and the text before the first ';' is dropped. The result
		// holds one slot per remaining piece, and pieces of length 0 or 1 are skipped, so the
		// unused slots at the end stay null. For example, "x; A ; B;" splits into four pieces and
		// gives {"A", "B", null}.
		string[] TextoSplitado = texto.Split(';');
		string[] TextoFinal = new string[TextoSplitado.Length - 1];
        
        int Contador = 0;
        for (int i = 1; i < TextoSplitado.Length; i++)
        {
            if (TextoSplitado[i].Length > 1)
            {
				// A literal backslash followed by n in the pack becomes a real line break.
				string Tx = TextoSplitado[i].Replace("\\n", System.Environment.NewLine);

                // Trims only one leading and one trailing space, not all surrounding whitespace.
                if(Tx[0] == ' ')
                {
                    Tx = Tx.Remove(0, 1);
                }
                if (Tx[Tx.Length - 1] == ' ')
                {
                    Tx = Tx.Remove(Tx.Length - 1, 1);
                }

                TextoFinal[Contador] = Tx;
                Contador += 1;
            }
        }

        return TextoFinal;
    }
    public static void UpdateIdioma()
    {
		// GetInt returns 0 when the key has never been saved, so the first pack is the default.
		atualLinguagem = PlayerPrefs.GetInt("Conf_Language");

		BancoDados scripts = BancoDados.thisComponent;
		scripts.UpdateLinguage();
		if(scripts.GetComponent<Hud_Menu>())
		{
			scripts.GetComponent<Hud_Menu>().UpdateLinguage();
		}
		if(scripts.GetComponent<Hud_MenuPrincipal>())
		{
			scripts.GetComponent<Hud_MenuPrincipal>().UpdateLinguage();
		}
		if(scripts.GetComponent<Hud_Loja>())
		{
			scripts.GetComponent<Hud_Loja>().UpdateLinguage();
		}
		if(scripts.GetComponent<Hud_Character>())
		{
			scripts.GetComponent<Hud_Character>().UpdateLinguage();
		}
	}
    public static void setIdioma(int newIdioma)
    {
        PlayerPrefs.SetInt("Conf_Language", newIdioma);
        UpdateIdioma();
    }
    public static string[] GetAllLinguage()
    {
        // The packs come from the Linguagem component on the BancoDados GameObject.
        idiomas[] allLanguage = BancoDados.thisComponent.GetComponent<Linguagem>().Idiomas;
        string[] languages = new string[allLanguage.Length];
        for(int i = 0; i < languages.Length; i++)
        {
            languages[i] = allLanguage[i].nome;
        }
        return languages;
    }

    public static idiomas GetText()
    {
        return BancoDados.thisComponent.GetComponent<Linguagem>().Idiomas[atualLinguagem];
    }

    /// <summary>
    /// Maps the system language to a pack index: Spanish is 2, Portuguese is 1 and anything else is
    /// 0. This relies on Idiomas being in that order.
    /// </summary>
    public static int AutoGetValue()
    {
        SystemLanguage systemLanguage = Application.systemLanguage;
        int language = 0;
        if (systemLanguage == SystemLanguage.Spanish)
        {
            language = 2;
        }
        else if (systemLanguage == SystemLanguage.Portuguese)
        {
            language = 1;
        }
        return language;
    }
}
