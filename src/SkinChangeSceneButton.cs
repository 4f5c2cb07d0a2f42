using UnityEngine;

//Este script se encarga de indicarle al jugador que hay una nueva skin para desbloquear
public class SkinChangeSceneButton : MonoBehaviour
{
    public GameObject newSkinNotification;
    void Start()
    {
        newSkinNotification.SetActive(SaveLoadManager.IsThereANewSkin());
    }
}
