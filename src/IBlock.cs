/*
 * Contract for each piece BlockMachine takes from the pool: Spawn calls SetType, SetFloorPosition
 * and SetMovementRange before Initialize, then Place centres it with SetPos using GetSize, and
 * Recycle returns it by its GetBlockType.
 */
using UnityEngine;

public interface IBlock {
	void Initialize(float width, float height, int blockState);
	void SetPos(float x, float y);
	Vector3 GetSize();
	void touchMe(Collision2D coll);
	GameObject GetGameObject();

	int GetBlockWidth();
	Flag GetFlag();
	float GetMoveRange();
	Vector2 GetPosition();
	GameObject GetRootGO();
	int GetTouchCount();
	void SetTouchCount(int touchCountParam);
	Collider2D GetCollider();
	void SetFloorPosition(float fp);
	void SetFlag(Flag f);
	void SetType(string type);
	string GetBlockType();
	bool GetIsOccurrence();
	bool GetTouched();
	void SetTouched(bool isTouched);
	void SetIsOccurrence(bool isOcc);
	void SetMaxHeight(float y);
	void SetBlockWidth(int bWidth);
	void SetMovementRange(float range);
	void SetRotationSpeed(float rotateSpeed);
	void IncTouchCount();
}
