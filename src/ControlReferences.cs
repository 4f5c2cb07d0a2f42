using UnityEngine;

//Cotene referencias a la gran mayoria de los objetos relacionados al control.
public class ControlReferences : MonoBehaviour
{
    public GameObject[] canvases;
    public GameObject safetyBar;
}
