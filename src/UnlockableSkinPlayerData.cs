/*
 * Saved state of one skin by id, one entry per SkinDB skin in UnlockableData's arrays; the
 * constructor sets all four fields.
 */
using System;
using UnityEngine;

[Serializable]
public class UnlockableSkinPlayerData
{
	public int skinId;
	public bool visible;
	public bool unlocked;
	public bool seenByPlayer;

	public UnlockableSkinPlayerData(int skinId, bool visible, bool unlocked, bool seenByPlayer)
	{
		this.skinId = skinId;
		this.visible = visible;
		this.unlocked = unlocked;
		this.seenByPlayer = seenByPlayer;
	}
}
