/*
 * Sets a 2D point effector and its circle collider to one of two modes, taking the layer mask,
 * radius and force magnitude from that mode's public fields. Start caches both components and then
 * applies the inspector-set type, so SetPropertiesByType relies on Start having run first.
 */
using UnityEngine;

public class BallPointEffector : MonoBehaviour {

    public LayerMask forceFieldMask;
    public LayerMask coinPickerMask;

    PointEffector2D effector;

    public BallPointEffectorType type;
    CircleCollider2D collider;

    public float forceFieldRadius;
    public float coinPickerRadius;

    public float forceFieldForce;
    public float coinPickerForce;

    void Start()
    {
        effector = GetComponent<PointEffector2D>();
        collider = GetComponent<CircleCollider2D>();
        SetPropertiesByType(type);
    }

    public void SetPropertiesByType(BallPointEffectorType type)
    {
        switch (type)
        {
            case BallPointEffectorType.forceField:
            effector.colliderMask = forceFieldMask;
            collider.radius = forceFieldRadius;
            effector.forceMagnitude = forceFieldForce;
            break;

            case BallPointEffectorType.coinPicker:
            effector.colliderMask = coinPickerMask;
            collider.radius = coinPickerRadius;
            effector.forceMagnitude = coinPickerForce;
            break;

            // Any other type value leaves the mask, radius and force unchanged.
            default:
            break;
        }
    }
}
