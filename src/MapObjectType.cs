/*
 * Floor is fixed at 0 and each later member counts up by one, so Snake is 26. Only appending new
 * members keeps the existing numbers unchanged.
 */
using UnityEngine;

// アプリケーション内部の地形オブジェクト番号。
// インスペクタ値で編集するので、列挙値の変更はマップデータの変更に等しい。

public enum MapObjectType {
	Floor = 0,
	JumpFloor,
	SingleFallFloor,
	MultipleFallFloor,
	AutoMoveFloor,
	SwitchMoveFloor,
	SpeedFloor,
	ObstacleFloor,
	Obstacle,
	Obstacle2,
	Stump,
	FallingObstacle,
	HoveringObstacle,
	Missile,
	Toge,
	IronBall,
	Cannon,
	TrapBox,
	Fence,
	CrossObstacle,
	HorizontalHammer,
	VerticalHammer,
	Goal,
	Laser,
	Guillotine,
	MultipleFloor,
	Snake
}
