/*
 * Dresses a player model with a skin texture and eye settings from the skin table, held items on
 * two hand objects, rotating step sounds and weapon trails. setName resets any custom skin and
 * starts downloadSkin, which fetches a 64x64 texture for the player name from a remote skin server
 * and publishes it to Hud_MenuPrincipal's static fields. newSkin shows the downloaded tempSkin
 * only for skin 0, so tempSkin must be set before newSkin is called.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using static BancoDados;

public class CustomPlayer : MonoBehaviour
{

    public int SkinId;

    public GameObject modelCorp;
    public GameObject olho;
    public string playerName;
    public Texture2D tempSkin;

    [Header("Estetico")]
    public GameObject MaoD;
    GameObject ArmaD;
    public GameObject MaoE;
    GameObject ArmaE;
    /// <summary>
    /// Index of the next StepSounds clip, wrapped by StepSound.
    /// </summary>
    private int StepSoundsCont;
    public AudioClip[] StepSounds;

    /// <summary>
    /// Replaces both held objects: the old ones are destroyed first, and a hand whose prefab is
    /// null is left empty.
    /// </summary>
    public void SetEquip(itens atualItem)
    {
        Destroy(ArmaD);
        Destroy(ArmaE);
        if (atualItem.prefabHandD != null)
        {
            ArmaD = Instantiate(atualItem.prefabHandD);
            
            ArmaD.transform.parent = MaoD.transform;
            ArmaD.transform.localPosition = Vector3.zero;
            ArmaD.transform.localEulerAngles = Vector3.zero;
        }

        if (atualItem.prefabHandE != null)
        {
            ArmaE = Instantiate(atualItem.prefabHandE);
            
            ArmaE.transform.parent = MaoE.transform;
            ArmaE.transform.localPosition = Vector3.zero;
            ArmaE.transform.localEulerAngles = Vector3.zero;
        }
    }

    public void setName(string newName)
    {
        // Clears the previous player's custom skin before the new name is downloaded, so a failed
        // or skipped download leaves skin 0 showing its table texture.
        tempSkin = null;
        Hud_MenuPrincipal.customSkinType = 0;
        Hud_MenuPrincipal.customSkin = null;
        if (SkinId == 0)
        {
            newSkin(0);
        }
        if (newName.Length < 1)
        {
            newName = "Player";
        }
        playerName = newName;
        // Stopping by name cancels a download still running for an earlier name, so its result
        // cannot overwrite the new one.
        StopCoroutine("downloadSkin");
        StartCoroutine("downloadSkin");
    }

    public void newSkin(int newId)
    {
        SkinId = newId;
        Skin atualSkin = thisComponent.skin[newId];
        // Only skin 0 can show the downloaded texture; it then hides all eyes (type 0, height 0)
        // while keeping the table's eye colour.
        if(SkinId == 0 && tempSkin != null){
            setTexture(tempSkin);
            olho.GetComponent<OlhosAnim>().setTipe(0, 0, atualSkin.corOlho);
        }
        else{
            setTexture(atualSkin.textura);
            olho.GetComponent<OlhosAnim>().setTipe(atualSkin.typeOlho, atualSkin.alturaOlho, atualSkin.corOlho);
        }
    }

    /// <summary>
    /// Copies this player's look onto another object's CustomPlayer: the item from
    /// PlayerController.arma, the downloaded texture and the skin id.
    /// </summary>
    public void transferirVisual(GameObject visual)
    {
        visual.GetComponent<CustomPlayer>().SetEquip(GetComponent<PlayerController>().arma);
        // tempSkin is copied before newSkin so that skin 0 on the copy picks up the downloaded
        // texture.
        visual.GetComponent<CustomPlayer>().tempSkin = tempSkin;
        visual.GetComponent<CustomPlayer>().newSkin(SkinId);
    }

    /// <summary>
    /// Skipped for the default name "Player". A texture is kept only at 64x64, with customSkinType
    /// 1 or 2 telling which of two file names worked, and a second image then fills
    /// Hud_MenuPrincipal.customSkin. A failed request clears tempSkin and the menu fields; a wrong
    /// size shows an error.
    /// </summary>
    IEnumerator downloadSkin()
    {
        if (playerName != "Player")
        {
            UnityWebRequest www = UnityWebRequestTexture.GetTexture("https://tlauncher.org/upload/all/nickname/" + playerName.ToLower() + ".png");
            yield return www.SendWebRequest();
            if (www.isNetworkError || www.isHttpError)
            {
                www = UnityWebRequestTexture.GetTexture("https://tlauncher.org/upload/all/nickname/tlauncher_" + playerName.ToLower() + ".png");
                yield return www.SendWebRequest();
                if (www.isNetworkError || www.isHttpError)
                {
                    tempSkin = null;
                    Hud_MenuPrincipal.customSkinType = 0;
                    Hud_MenuPrincipal.customSkin = null;
                }
                else
                {
                    tempSkin = ((DownloadHandlerTexture)www.downloadHandler).texture;
                    if (tempSkin.width == 64 && tempSkin.height == 64)
                    {
                        // Point filtering keeps the low-resolution skin pixels sharp instead of
                        // blurred when scaled.
                        tempSkin.filterMode = FilterMode.Point;
                        Hud_MenuPrincipal.customSkinType = 2;
                        www = UnityWebRequestTexture.GetTexture("https://tlauncher.org/skin.php?username_catalog=nickname&username_file=tlauncher_" + playerName.ToLower() + ".png");
                        yield return www.SendWebRequest();
                        if (www.isNetworkError || www.isHttpError)
                        {
                            tempSkin = null;
                            Hud_MenuPrincipal.customSkinType = 0;
                            Hud_MenuPrincipal.customSkin = null;
                        }
                        else
                        {
                            Texture2D thisSkin = ((DownloadHandlerTexture)www.downloadHandler).texture;
                            thisSkin.filterMode = FilterMode.Point;
                            Hud_MenuPrincipal.customSkin = thisSkin;
                        }
                    }
                    else
                    {
                        Hud_MenuPrincipal.ShowError("Error: Skin TLauncher incompatível.");
                        tempSkin = null;
                    }
                }
            }
            else
            {
                tempSkin = ((DownloadHandlerTexture)www.downloadHandler).texture;
                if (tempSkin.width == 64 && tempSkin.height == 64)
                {
                    tempSkin.filterMode = FilterMode.Point;
                    Hud_MenuPrincipal.customSkinType = 1;
                    www = UnityWebRequestTexture.GetTexture("https://tlauncher.org/skin.php?username_catalog=nickname&username_file=" + playerName.ToLower() + ".png");
                    yield return www.SendWebRequest();
                    if (www.isNetworkError || www.isHttpError)
                    {
                        tempSkin = null;
                        Hud_MenuPrincipal.customSkinType = 0;
                        Hud_MenuPrincipal.customSkin = null;
                    }
                    else
                    {
                        Texture2D thisSkin = ((DownloadHandlerTexture)www.downloadHandler).texture;
                        thisSkin.filterMode = FilterMode.Point;
                        Hud_MenuPrincipal.customSkin = thisSkin;
                    }
                }
                else
                {
                    Hud_MenuPrincipal.ShowError("Error: Skin Mojang incompatível.");
                    tempSkin = null;
                }
            }
            if (SkinId == 0 && tempSkin != null)
            {
                newSkin(0);
            }
        }
    }

    public void setTexture(Texture newTextura)
    {
        modelCorp.GetComponent<Renderer>().material.mainTexture = newTextura;
    }

    /// <summary>
    /// Reads keys built from cont, e.g. cont 2 reads "Player2_Skin" and "Player2_Name"; missing
    /// keys give skin 0 and an empty name, which setName turns into "Player".
    /// </summary>
    public void LoadPlayer(int cont)
    {
        newSkin(PlayerPrefs.GetInt("Player" + cont + "_Skin"));
        setName(PlayerPrefs.GetString("Player" + cont + "_Name"));
    }
    
    public void StepSound(){
        // Cycles through the clips in order: with 3 clips the index goes 0, 1, 2, 0. StepSounds
        // needs at least one clip, or the indexing and modulo fail.
        AudioController.New(StepSounds[StepSoundsCont], transform.position, 0.1f, true);
        StepSoundsCont = (StepSoundsCont + 1) % StepSounds.Length;
    }

    /// <summary>
    /// arma 0 selects ArmaD and 1 selects ArmaE; other values do nothing, and the Unity null check
    /// skips a hand with no item.
    /// </summary>
    public void TrailStatus(bool status, int arma = 0){
        if(arma == 0 && ArmaD){
            ArmaD.GetComponent<Sprite2D3D>().TrailStatus(status);
        } else if(arma == 1 && ArmaE){
            ArmaE.GetComponent<Sprite2D3D>().TrailStatus(status);
        }
    }
    

}
