/*
 * Keeps five static graphics options, moves them to and from PlayerPrefs, and applies them to the
 * running scene. SaveConfig and LoadConfig only copy values, and each calls UpdateGrafico when
 * passed true. UpdateGrafico sets the quality level, switches the main camera's post-processing,
 * and sets shadows on the light held in Sol. Sol is read from the Configuration component on
 * BancoDados.thisComponent's object, because the static methods have no instance of their own.
 */
using UnityEngine;
using UnityEngine.Rendering.PostProcessing;

public class Configuration : MonoBehaviour
{
    public static int Grafico;
    public static bool OcusionAmbiente = false;
    public static int Shadown;
    public static bool Detain = false;
    public static bool PosProcessamento = false;


    

    public GameObject Sol;

    public static void SaveConfig(bool update)
    {
    

        PlayerPrefs.SetInt("Conf_Graficos", Grafico);
        // Booleans are stored as 1 or 0, since PlayerPrefs holds only ints, floats and strings.
        PlayerPrefs.SetInt("Conf_OcusionAmbiente", OcusionAmbiente?1:0 );
        PlayerPrefs.SetInt("Conf_Shadown", Shadown);
        PlayerPrefs.SetInt("Conf_Detain", Detain ? 1 : 0);
        PlayerPrefs.SetInt("Conf_PosProcessamento", PosProcessamento ? 1 : 0);
  


        if (update)
            UpdateGrafico();
    }

    public static void LoadConfig(bool update)
    {
        Linguagem.UpdateIdioma();

        Grafico = PlayerPrefs.GetInt("Conf_Graficos");
        // A key that was never saved reads as 0, so a first load gives quality level 0 with every
        // flag off.
        OcusionAmbiente = PlayerPrefs.GetInt("Conf_OcusionAmbiente") == 1;
        Shadown = PlayerPrefs.GetInt("Conf_Shadown");
        Detain = PlayerPrefs.GetInt("Conf_Detain") == 1;
        PosProcessamento = PlayerPrefs.GetInt("Conf_PosProcessamento") == 1;
      

        if (update)
            UpdateGrafico();
    }
    public static void UpdateGrafico()
    {
        GameObject CameraObj =  Camera.main.gameObject;
        // Grafico is used as an index into the project's quality levels.
        QualitySettings.SetQualityLevel(Grafico);

        if (CameraObj && CameraObj.GetComponent<PostProcessLayer>())
        {
            // The post-processing layer and volume stay on while either effect is wanted, and both
            // turn off when neither is.
            bool Status = OcusionAmbiente || PosProcessamento;

            CameraObj.GetComponent<PostProcessLayer>().enabled = Status;
            CameraObj.GetComponent<PostProcessVolume>().enabled = Status;
            // Profile entry 0 follows OcusionAmbiente and entry 1 follows PosProcessamento, so the
            // effect order in the profile must match.
            CameraObj.GetComponent<PostProcessVolume>().sharedProfile.settings[0].active = OcusionAmbiente;
            CameraObj.GetComponent<PostProcessVolume>().sharedProfile.settings[1].active = PosProcessamento;
        }


        if (BancoDados.thisComponent.GetComponent<Configuration>() && BancoDados.thisComponent.GetComponent<Configuration>().Sol)
            BancoDados.thisComponent.GetComponent<Configuration>().Sol.GetComponent<Light>().shadows = Shadown == 0 ? LightShadows.None : (Shadown == 1 ? LightShadows.Hard : LightShadows.Soft);


    }
}
