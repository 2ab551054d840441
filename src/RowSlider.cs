/*
 * Inspector data: the slider's kind (Normal or NextItem) and its number.
 */
using UnityEngine;

public class RowSlider : MonoBehaviour 
{
	public SliderTypes Type;
	public enum SliderTypes
	{
		Normal,
		NextItem
	}
	public int SliderNo;
}
