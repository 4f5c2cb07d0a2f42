/*
 * Each time it is enabled, picks one GameElement from items by weighted random choice and places a
 * pooled instance at its own position. Weights come from probs, but any index not listed in the
 * game state's unlockedItems is set to zero first. The original weights are copied once into
 * baseProbs, so a later unlock can restore them.
 */
using UnityEngine;

public class ItemSpawner : MonoBehaviour 
{
  public GameElement[] items;
	[Range(0f, 10f)]
  public float[] probs;
  float[] baseProbs; // the probabilities as set, kept while probs is zeroed for locked items
	public int itemsCount;
  public GameElement selectedItem;
  public SpriteRenderer rend;

	public void Start()
	{
		rend.enabled = false;
	}
	public void OnEnable ()
  {
		//lets set the count of items
		itemsCount = probs.Length;

		AdjustProbabilitiesByUnlockedItems();

    SelectItem();
    if (selectedItem)
    {
			GameElement itemInstance = selectedItem.GetPooledInstance<GameElement>();
			itemInstance.transform.position = this.transform.position;
    }
  }

	
	void AdjustProbabilitiesByUnlockedItems()
	{
		int unlockedArraySize = FlowSingleton.instance.gameState.unlockedItems.Length;
		if (baseProbs == null) baseProbs = (float[])probs.Clone();
		for (int i = 0; i < itemsCount; i++) 
		{
			bool unlocked = false;
			for (int j = 0; j < unlockedArraySize; j++) 
			{
				if(FlowSingleton.instance.gameState.unlockedItems[j] == i)
				{
					unlocked = true;
					break;
				}
				//if we see a negative value, we know all unlocked positive values are already checked
				if(FlowSingleton.instance.gameState.unlockedItems[j] < 0)
				{
					break;
				}
			}
			probs[i] = unlocked ? baseProbs[i] : 0f;
		}
	}
	
  void SelectItem()
  {
    int selectedOption = ChooseFromTotalItemsOptions (probs, itemsCount);
    selectedItem = items[selectedOption];
  }

  int ChooseFromTotalItemsOptions (float[] probs, int count)
  {
		float total = 0f;
		
		for (int i = 0; i < count; i++) {
			total += probs[i];
		} 
		
		// Walks the weights, subtracting each until the point falls inside one. With weights 2, 0,
		// 3 and a point of 2.5, it skips index 0, subtracts 0 and picks index 2. A zero weight is
		// never chosen.
		float randomPoint = Random.value * total;
		
		for (int i = 0; i < count; i++) {
			if (randomPoint < probs [i]) {
				return i;
			} else {
				randomPoint -= probs [i];
			}
		}
		
		return count;
  }
}
