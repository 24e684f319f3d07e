/*
 * Runs a loop of thought bubbles for the role. RoleSikaoAnim schedules LaunchPaoPao every 1.5 s.
 * Each launch shows a DuoYingZi hint, if one exists, in a bubble placed on one of three parent
 * nodes, and restarts the bubble's tweens. Bubbles are created from the prefab list in turn until
 * 12 exist, after which the oldest is reused. OnDestroy cancels the repeating call.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

public class RoleUI : MonoBehaviour
{
	public Image role;

	public List<GameObject> siKaoPrefabList;

	private int prefab_index = 0;

	public List<Transform> parentNodes;

	private const float QIPAO_TIME_GAP = 1.5f;

	private const int QIPAO_MAX_COUNT = 12;//同时存在时的最大数量
	public void RoleSikaoAnim()
	{
		InvokeRepeating ("LaunchPaoPao", QIPAO_TIME_GAP, QIPAO_TIME_GAP);
	}

	private Queue<Transform> sikaoList  = new Queue<Transform>();
	private static Vector2 OriginalScale = Vector2.one * 0.5f;
	private void LaunchPaoPao()
	{
		DuoYingZiData data = PlayerMgr.player_Self.GetDuoYingZiByRangeHadDaChu ();
		if (data == null)
			return;//没有对当前局势进行解释的 就不显示

		Transform _go = null;
		// Once 12 bubbles exist, the oldest is dequeued and reused, so no more are instantiated.
		if (sikaoList.Count >= QIPAO_MAX_COUNT) {
			_go = sikaoList.Dequeue ();
		} else {
			// Wraps prefab_index, so prefabs are used in turn: 0, 1, ..., last, then 0 again.
			if (prefab_index > siKaoPrefabList.Count - 1) {
				prefab_index = 0;
			}
			_go = Instantiate (siKaoPrefabList[prefab_index++]).transform;
			_go.gameObject.SetActive (true);
		}
		sikaoList.Enqueue (_go);

		// The integer Random.Range excludes its maximum, so this gives -1, 0 or 1, which selects
		// parent node 0, 1 or 2.
		int rand = Random.Range (-1, 2);

		_go.parent = parentNodes[rand + 1];

		_go.transform.localPosition = Vector3.zero;

		// Resets the bubble's first child to half scale, so a reused bubble's tweens start from
		// the same size as a new one's.
		_go.GetChild (0).localScale = OriginalScale;

		_go.GetComponentInChildren<Text>().text = data.QiPaoStr ("FFD900FF");
		var anims = _go.GetComponentsInChildren<DOTweenAnimation> ();

		for (int i = 0; i < anims.Length; i++) {
			// Each DOTweenAnimation is restarted from its beginning; those with a QiPaoItem are
			// also launched.
			anims [i].DORestart (false);
			anims [i].DOPlay ();
			if ( anims [i].GetComponent<QiPaoItem> ()){
				anims [i].GetComponent<QiPaoItem> ().Launch();
			}
		}
	}

	public void Refresh()
	{
		ItemData data = GameMgr.instance.GetItemDataById (PlayerMgr.player_Self.roleId);
	}

	void  OnDestroy()
	{
		CancelInvoke ();
	}
		
 
}
