/*
 * Fills one buff button from its AvailableBuff. A quantity above one puts the icon on the left
 * with a count label; otherwise the icon sits in the centre with no count. The dark backing color
 * is either derived from the button color or taken from the buff, depending on the BuffManager
 * flag.
 */
using UnityEngine;
using UnityEngine.UI;

public class BuffButton : MonoBehaviour
{
    public int id;
    public AvailableBuff buff;
    public BuffManager buffManager;

    public Image frontButton;
    public Image darkButton;
    public Image leftCircle;
    public Image centerCircle;
    public Image leftIcon;
    public Image centerIcon;
    public Text quantityText;
    public Text explanation;

    public void SetUI()
    {
        // A quantity of 0 also gets the single-use, centred layout.
        if (buff.quantity <= 1)
        {
            //SINGLE USE ITEM
            SetIconOnCenter();
        }
        else
        {
            //COUNTED ITEM
            SetIconOnLeft();
        }

        frontButton.color = buff.buttonColor;

        if (buffManager.computeDarkColor)
        {
            // Derived from the front color through ItemData with a factor of .92, so the dark
            // shade follows any change to buttonColor.
            darkButton.color = ItemData.GetDarkenedColor(buff.buttonColor, .92f);
        }
        else
        {
            darkButton.color = buff.darkColor;
        }

        explanation.text = buff.explanation;
    }

    void SetIconOnLeft()
    {
        //Centro Apagado
        centerCircle.gameObject.SetActive(false);
        centerIcon.gameObject.SetActive(false);

        //LetfActivo
        leftCircle.gameObject.SetActive(true);
        leftIcon.gameObject.SetActive(true);
        leftIcon.color = buff.iconColor;

        quantityText.gameObject.SetActive(true);
        leftIcon.sprite = buff.icon;

        DisplayBuffQuantity();
    }

    void DisplayBuffQuantity()
    {
        string quan = buff.quantity.ToString();

        //Arma el numero de cantidades.
        if (buff.type == BuffType.FreeHeight)
        {
            // FreeHeight buffs count meters, so a quantity of 5 reads "+ 5 m"; every other type
            // uses BuffManager's formatting after "x ".
            quantityText.text = "+ " + quan + " m";
        }
        else
        {
            quantityText.text = "x " + BuffManager.QuantityString(buff.quantity);
        }

    }

    void SetIconOnCenter()
    {
        //Centro Activo
        centerCircle.gameObject.SetActive(true);
        centerIcon.gameObject.SetActive(true);
        centerIcon.color = buff.iconColor;
        centerIcon.sprite = buff.icon;

        //LetfFuera
        leftCircle.gameObject.SetActive(false);
        leftIcon.gameObject.SetActive(false);

        quantityText.gameObject.SetActive(false);
    }
}
