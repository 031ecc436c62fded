/*
 * Spawns a gold pickup with a random amount and reparents it under the Golds object, whose
 * emptiness Game checks before ending a round.
 */
using UnityEngine;

public class Drop : MonoBehaviour {
	[SerializeField]
	private int minAmount;
	[SerializeField]
	private int maxAmount;
	[SerializeField]
	private GameObject gold;
	private Game game;

	private void Start() {
		game = FindObjectOfType<Game>();
	}

	public void DropGold() {
		int amount = Random.Range(minAmount, maxAmount);
		GameObject goldInstance = Instantiate(gold, gameObject.transform);
		goldInstance.transform.parent = GameObject.Find("Golds").transform;
		goldInstance.GetComponent<Gold>().DropAmount = amount;
	}
}
