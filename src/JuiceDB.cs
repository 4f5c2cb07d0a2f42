/*
 * Asset holding the pooled effect used for gun fire.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "TAL/Juice DB")]
public class JuiceDB : ScriptableObject 
{
	public StandardJuice gunFire;
}
