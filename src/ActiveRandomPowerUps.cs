/*
 * Serializable pairing of a prefab type with a flag marking it active.
 */
using UnityEngine;
using System;

[Serializable]
public class ActiveRandomPowerUps
{
    public PrefabEnum prefabEnum;
    public Boolean active;

    public ActiveRandomPowerUps(PrefabEnum prefabEnum, Boolean active)
    {
        this.prefabEnum = prefabEnum;
        this.active = active;
    }
}
