/*
 * Builds pools of blocks, ghosts and flags, and keeps them across scene loads. Start fills them
 * over several frames through AsyncInit unless InstantLoad has already run, while Update sizes the
 * per-frame batch from a smoothed frame rate. Once doneLoading is true, LinkGc gives every pooled
 * object the game controller, and the Get methods return objects with the controller set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class PoolBlockItem
{
	public GameObject blockPrefab;
	public int        qty = 16;
}

public class BlockPool : MonoBehaviour
{
	public bool doneLoading = false;

	/// <summary>
	/// Keyed by prefab name, so two prefabs with the same name make Add throw.
	/// </summary>
	public Dictionary<string, PoolSystem> poolLinks = new Dictionary<string, PoolSystem>(); 

	public PoolSystem poolGhosts = null, poolFlags = null;
	public PoolBlockItem[] blockPrefabs;
	public GameObject     ghostPrefab, flagPrefab;

	public  int           qtyGhost = 8, qtyFlag = 5;
	public  int           batchLoad = 1, minBatchLoad = 1, maxBatchLoad = 150;

	private GameController gc;

	private float         fps, deltaTime;
	private bool          slowDownLoad = false;

	private void Start()
	{
		DontDestroyOnLoad(this.gameObject);

		if (!doneLoading)
		{
			StartCoroutine(AsyncInit());
		}
	}
	public void LinkTakeGhostParticle()
	{
		GameObject TakeGhostParticle = GameObject.Find ("TakeGhostParticle");

		// Needs a pool keyed "Block", and the indexer throws if no prefab had that name.
		foreach (GameObject goBlock in poolLinks["Block"].list) 
		{
			goBlock.GetComponent<Block> ().SetTakeGhostParticle (TakeGhostParticle);
		}
	}
	public void LinkGc(GameController gcParam)
	{
		gc = gcParam;

		foreach (var item in poolLinks)
		{
			foreach (var go in item.Value.list)
			{
				go.GetComponent<BlockBase>().gController = gc;
			}
		}

		// poolGhosts and poolFlags stay null until loading reaches them, so this must wait for
		// doneLoading.
		foreach (var go in poolGhosts.list)
		{
			go.GetComponent<BlackGhost>().gameController = gc;
		}

		foreach (var go in poolFlags.list)
		{
			go.GetComponent<Flag>().gameController = gc;
		}
	}

	public GameObject GetFlagLink()
	{
		GameObject flagNew = poolFlags.GetObject();
		flagNew.GetComponent<Flag>().gameController = gc;

		return flagNew;
	}

	public GameObject GetPoolLink(string type)
	{
		GameObject blockNew = poolLinks[type].GetObject();
		blockNew.GetComponent<BlockBase>().gController = gc;

		return blockNew;
	}

	public void InstantLoad()
	{
		for (int i = 0; i < blockPrefabs.Length; i++)
		{
			PoolSystem psys = new PoolSystem(blockPrefabs[i].qty, blockPrefabs[i].blockPrefab);
			
			poolLinks.Add(blockPrefabs[i].blockPrefab.name, psys);
		}
		
		poolGhosts = new PoolSystem(qtyGhost, ghostPrefab);
		poolFlags = new PoolSystem(qtyFlag, flagPrefab); 
		
		doneLoading = true;
	}

	private IEnumerator AsyncInit()
	{
		int batchCount = 0;

		for (int i = 0; i < blockPrefabs.Length; i++)
		{
			PoolSystem psys = new PoolSystem(0, blockPrefabs[i].blockPrefab);
			
			for (int j = 0; j < blockPrefabs[i].qty; j++)
			{
				psys.AddItem(); 

				// With batchLoad 1, the first item is added without waiting and each later item
				// waits one frame. batchLoad is read again on every item, so changes from Update
				// apply while loading is still going.
				if (batchCount >= batchLoad)
				{
					yield return null;

					batchCount = 0;
				}

				batchCount++;
			}

			poolLinks.Add(blockPrefabs[i].blockPrefab.name, psys);
		}
		
		poolGhosts = new PoolSystem(0, ghostPrefab);
		
		for (int i = 0; i < qtyGhost; i++)
		{
			poolGhosts.AddItem();

			yield return null;
		}
		
		poolFlags = new PoolSystem(0, flagPrefab);
		
		for (int i = 0; i < qtyFlag; i++)
		{
			poolFlags.AddItem();
			
			yield return null;
		}
		
		doneLoading = true;
	}
	
	void Update()
	{
		// This is an exponential average of frame time: each frame closes a tenth of the gap. One
		// 0.1 s frame over a 0.016 s average lifts it to about 0.024 s.
		deltaTime += (Time.deltaTime - deltaTime) * 0.1f;
		fps = 1.0f / deltaTime;
		if (fps < 25f)
		{
			if (batchLoad > minBatchLoad)
			{
				batchLoad = batchLoad - 3;
			}
		}
		else
		{
			if (batchLoad < maxBatchLoad)
			{
				batchLoad = batchLoad + 3;
			}
		}
	}
}
