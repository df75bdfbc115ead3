using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Level generator. Lays the current level's blocks and floating objects from the pool across a
/// window around the sun, returns to the pool what falls behind, and puts a flag on a black block
/// at each checkpoint.
/// </summary>
public class BlockMachine : MonoBehaviour {

	class PlacedBlock {
		public BlockBase block;
		public float right;
	}

	public float defaultFloorPosition = 0f;
	public float blockGap = 1f;
	public float holeWidth = 3f;
	public float startBlockWidth = 600f, startBlockHeight = 400f;
	public float flagBlockWidth = 500f, flagBlockHeight = 500f;

	public LevelInfo currentLvlInfo;
	public Vector3 blockStartUpdate;
	public Vector3 blockEndUpdate;

	GameController gc;
	Transform sun;
	float cleanupHalfWidth;
	bool paused = true;

	List<PlacedBlock> placed = new List<PlacedBlock>();
	float cursor, floatCursor;
	int blockPass, floatingPass;
	bool lastSkipped;

	public void SetCleanupAuto(float halfWidth) {
		cleanupHalfWidth = halfWidth;
	}

	public void Boot() {
		gc = GameObject.Find("GameController").GetComponent<GameController>();
		sun = GameObject.Find("CircleSun").transform;
	}

	public void Pause() {
		paused = true;
	}

	public void ClearAll() {
		foreach (PlacedBlock p in placed) {
			Recycle(p.block);
		}
		placed.Clear();
	}

	/// <summary>
	/// Starts the current level at the sun: a start block under it (lit flag from level 1 on), then
	/// the window ahead is filled. SetLastLevelStory keeps a level drawn past the story's end for
	/// the retries at the last checkpoint, and updates the flag counter.
	/// </summary>
	public void Reset() {
		currentLvlInfo = (LevelInfo)gc.GetStory();
		gc.SetLastLevelStory();
		int level = gc.GetCurrentLevel();

		IBlock start = Spawn("Block", startBlockWidth, startBlockHeight, level > 0 ? 8 : 0, 0f);
		cursor = sun.position.x - Mathf.Abs(start.GetSize().x) / 2f;
		cursor += Place(start) + blockGap;

		if (level > 0) {
			Flag f = AttachFlag(start, level);
			f.PlayLightStart();
		}

		StartLevel();
	}

	/// <summary>
	/// Ends the level at the touched flag's block (x): what lies past it goes back to the pool and
	/// the next level is laid from there.
	/// </summary>
	public void MoveOut(float x) {
		float right = x;
		for (int i = placed.Count - 1; i >= 0; i--) {
			if (placed[i].block.transform.position.x > x) {
				Recycle(placed[i].block);
				placed.RemoveAt(i);
			} else {
				right = Mathf.Max(right, placed[i].right);
			}
		}

		gc.ResetToNextLevel();
		currentLvlInfo = (LevelInfo)gc.GetStory();
		gc.SetLastLevelStory();
		gc.SetEnvironment();

		cursor = right + blockGap;
		StartLevel();

		gc.ResumeAfterLevelChange();
	}

	void StartLevel() {
		floatCursor = cursor;
		blockPass = 0;
		floatingPass = 0;
		lastSkipped = true;
		paused = false;
		UpdateWindow();
		Fill();
	}

	void Update() {
		if (sun == null) {
			return;
		}
		UpdateWindow();
		if (paused) {
			return;
		}

		for (int i = placed.Count - 1; i >= 0; i--) {
			if (placed[i].right < blockStartUpdate.x) {
				Recycle(placed[i].block);
				placed.RemoveAt(i);
			}
		}
		Fill();
	}

	void UpdateWindow() {
		float x = sun.position.x;
		blockStartUpdate = new Vector3(x - cleanupHalfWidth, 0f, 0f);
		blockEndUpdate = new Vector3(x + cleanupHalfWidth, 0f, 0f);
	}

	void Fill() {
		while (cursor < blockEndUpdate.x) {
			PlaceNext();
		}
		while (floatCursor < blockEndUpdate.x && currentLvlInfo.floatings.Length > 0) {
			PlaceFloating();
		}
	}

	void PlaceNext() {
		if (gc.IsCheckPoint()) {
			IBlock flagBlock = Spawn("Block", flagBlockWidth, flagBlockHeight, 7, 0f);
			float fw = Place(flagBlock);
			AttachFlag(flagBlock, gc.GetCurrentLevel() + 1);
			Advance(fw + blockGap);
			gc.SetNewCheckPoint();
			lastSkipped = false;
			return;
		}

		if (!lastSkipped && Random.Range(0f, 1f) < gc.GetSkipBlockDifficulty()) {
			Advance(holeWidth);
			lastSkipped = true;
			return;
		}
		lastSkipped = false;

		LevelRandoms lr = PickBlock();
		IBlock ib = Spawn(lr.type, Random.Range(lr.minWidth, lr.maxWidth), Random.Range(lr.minHeight, lr.maxHeight), lr.blockState, lr.moveRange);
		float w = Place(ib);
		((BlockBase)ib).AddChildItem(null);
		Advance(w + blockGap);
	}

	void PlaceFloating() {
		LevelFloatingRandoms lf = PickFloating();
		float s = Random.Range(lf.minScale, lf.maxScale);
		IBlock ib = Spawn(lf.type, s, s, 0, 0f);
		BlockBase bb = (BlockBase)ib;
		bb.SetScale(new Vector2(s, s));
		ib.SetPos(floatCursor, defaultFloorPosition + Random.Range(lf.minHeight, lf.maxHeight));
		placed.Add(new PlacedBlock { block = bb, right = floatCursor + Mathf.Abs(ib.GetSize().x) / 2f });
		floatCursor += lf.spacing;
	}

	IBlock Spawn(string type, float width, float height, int blockState, float moveRange) {
		IBlock ib = gc.blockPool.GetPoolLink(type).GetComponent<IBlock>();
		ib.SetType(type);
		ib.SetFloorPosition(defaultFloorPosition);
		ib.SetMovementRange(moveRange);
		ib.Initialize(width, height, blockState);
		return ib;
	}

	// A ground block from the cursor on; y is the centre's height above the floor (RedBlock adds the
	// floor itself). Returns its width.
	float Place(IBlock ib) {
		float width = Mathf.Abs(ib.GetSize().x);
		ib.SetPos(cursor + width / 2f, ib.GetSize().y / 2f);
		placed.Add(new PlacedBlock { block = (BlockBase)ib, right = cursor + width });
		return width;
	}

	void Advance(float dist) {
		cursor += dist;
		gc.AddTraveled(dist);
	}

	Flag AttachFlag(IBlock block, int level) {
		Flag f = gc.blockPool.GetFlagLink().GetComponent<Flag>();
		// SetParent divides the scale by the parent's, so the flag starts at the parent's scale.
		f.transform.localScale = block.GetGameObject().transform.localScale;
		f.SetParent(block);
		block.SetFlag(f);
		f.SetLevel(level);
		f.SetText(level.ToString());
		f.Initialize();
		return f;
	}

	void Recycle(BlockBase block) {
		block.Remove();
		gc.blockPool.poolLinks[block.GetBlockType()].DestroyObjectPool(block.gameObject);
	}

	// Each table is first laid once in order, so every entry shows up, then drawn by chance.
	LevelRandoms PickBlock() {
		return Pick(currentLvlInfo.blocks, ref blockPass, lr => lr.chance);
	}

	LevelFloatingRandoms PickFloating() {
		return Pick(currentLvlInfo.floatings, ref floatingPass, lf => lf.chance);
	}

	T Pick<T>(T[] table, ref int pass, System.Func<T, float> chance) {
		if (pass < table.Length) {
			return table[pass++];
		}
		float total = 0f;
		foreach (T entry in table) {
			total += chance(entry);
		}
		float r = Random.Range(0f, total);
		foreach (T entry in table) {
			r -= chance(entry);
			if (r <= 0f) {
				return entry;
			}
		}
		return table[table.Length - 1];
	}
}
