/*
 * Wall ad button styles; unnumbered, so Icon is 0 and Button is 1.
 */
using UnityEngine;

//壁広告ボタンタイプ
public enum WallAdButtonType {
	Icon,
	Button
}
