using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 블록의 좌우를 저장한다.
/// </summary>
public struct BlockLine
{
	/// <summary>
	/// 첫번째 값.
	/// </summary>
	public int left;
	/// <summary>
	/// 두번째 값.
	/// </summary>
	public int right;

	public BlockLine(int _left, int _right){
		left = _left;
		right = _right;
	}
}

/// <summary>
/// Stage에 대한 맵 정보를 갖고 있는 구조체.
/// patternSeq는 Key : 순서 , Value : int List
/// </summary>
public struct StageData{

	//stage에 대한 스타트 속도.
	public float speed;
	//stage에 대한 맵 정보.

	public Dictionary<int, List<int>> patternSeq;
	/// <summary>
	/// Initializes a new instance of the <see cref="StageData"/> struct.
	/// </summary>
	public StageData(float _speed){
		// The dictionary is created only by this constructor. A default StageData has a null
		// patternSeq.
		speed = _speed;
		patternSeq = new Dictionary<int, List<int>>();
	}
		/// <summary>
		/// Gets a random pattern.
		/// </summary>
		/// <returns>The random pattern.</returns>
		public List<int> GetRandomPattern(){
			//patternSeq에 해당하는 리스트 갯수중에 하나를 Random으로 돌림.
			int randomIndex = Random.Range(0, patternSeq.Count);
			// Dictionary는 Index로 접근이 불가능. 
			// Dictionary에 포함된 key값을 가져와 배열에 넣어준 뒤에 Index로 Access.
			int[] returnKeyArr = new int[patternSeq.Count];
			// Picks a random key by index. An empty patternSeq throws here, because
			// Random.Range(0, 0) returns 0 on an empty array.
			patternSeq.Keys.CopyTo(returnKeyArr, 0);
			
			// Returns the stored list itself, so changes to it alter the stage data.
			return patternSeq[returnKeyArr[randomIndex]];
		}
}
