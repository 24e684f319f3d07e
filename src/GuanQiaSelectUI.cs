/*
 * Shows the level grid for the BeiKao mode. It builds the level items once in rows of four, fills
 * each with its level's data, sizes the scroll content to the number of rows, and scrolls so the
 * relevant level's row is visible. The row to show comes from curSelectBeiKaoLevel when returning
 * from a BeiKao fight, and from curBeiKaoLevel otherwise.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class GuanQiaSelectUI : MonoBehaviour, UIBase
{
	public GameObject levelItemPrefab;

	public RectTransform content;

	private int row_count = 4;// 数值不能修改 这是 关卡页 行数
	private List<LevelItemUI> levelItemList = new List<LevelItemUI>();
       
	public GameObject back;
	void Start()
	{
		Single<AudioSoundMgr>.Instance.AddMusicSound (EmAudioType.EmAudioType_Sound, back);
	}

	public void Open()
	{
		this.gameObject.SetActive (true);
		Refresh ();
	}

	public void Close()
	{
		GameMgr.IsBeiKaoSceneToMain = false;
		this.gameObject.SetActive (false);
	}

	public void Refresh()
	{
		// Items are created only on the first Refresh and then reused.
		if (levelItemList.Count == 0)
			Create ();

		for (int i = 1; i <= DataMgr.LEVEL_COUNT; i++) {
			if (i <= levelItemList.Count) {
				GuanQiaData data = GameMgr.instance.GetGuanQiaData (EmFightType.EmSceneType_BeiKao, i);	
				// Items are kept in level order, so item i - 1 holds level i.
				levelItemList [i - 1].SetData (data);
			} else {
				levelItemList[i-1].gameObject.SetActive(false);
			}
		}
		var grid = GetComponentInChildren<GridLayoutGroup>();
		float spacing = grid.cellSize.y + grid.spacing.y;
		// Content height is rows × (cell height + spacing). For example, 40 levels give 10 rows.
		content.sizeDelta = new Vector2(content.sizeDelta.x, spacing * (DataMgr.LEVEL_COUNT / row_count));
		int cur = GameMgr.IsBeiKaoSceneToMain ? DataMgr.curSelectBeiKaoLevel : DataMgr.curBeiKaoLevel;
		// pos is the row index. For example, level 22 is row 5; that is above 4, so the content is
		// scrolled by 2 rows.
		int pos = cur / row_count;
		if (pos > 4) {
			pos -= 3;
			Vector3 vv = content.localPosition;
				vv.y = pos * spacing;
			content.localPosition = vv; 
		}
    }

	public void OnClickBack()
	{
		SoundMgr.Instance.PlaySound (ClipName.ClipName_off);
		Close ();
	}

	private void Create()
	{
		// Creates (LEVEL_COUNT / 4) × 4 items, so the integer division drops any remainder of
		// levels.
		for (int i = 0; i < DataMgr.LEVEL_COUNT / row_count; i++) {
			for (int j = 0; j < row_count; j++) {
				var _go = Instantiate (levelItemPrefab);
				var script = _go.GetComponent<LevelItemUI> ();
				_go.transform.parent = content.transform;
				_go.transform.localScale = Vector3.one;
				levelItemList.Add (script);
			}
		}
	}
}
