/*
 * Packs rectangles of caller-chosen size into the shared font texture and draws text into them.
 * CreateRect tries positions next to rectangles already placed. checkRect accepts a position only
 * if it lies inside the text area and overlaps no stored rectangle. The chosen rectangle is stored
 * so later placements avoid it, and DestroyRect frees its space.
 */
using UnityEngine;

public class SharedSystemFont3Script : SharedSystemFontBaseScript
{
	// コンストラクタ.
	public SharedSystemFont3Script() {}

	// 生成
	public void Create(int textAreaSizeX, int textAreaSizeY)
	{
		m_TextAreaSizeX = textAreaSizeX;
		m_TextAreaSizeY = textAreaSizeY;
		CreateCore();
	}

	// 文字追加
	public Rect AddText(float width, float height, string text, Color color)
	{
		return AddText(width, height, text, color, FontRenderTexture.EAlign.ALIGN_CENTER_MIDDLE, SimpleSpriteSystemFont.FontStyle.None);
	}
	public Rect AddText(float width, float height, string text, Color color, FontRenderTexture.EAlign align)
	{
		return AddText(width, height, text, color, align, SimpleSpriteSystemFont.FontStyle.None);
	}
	public Rect AddText(float width, float height, string text, Color color, FontRenderTexture.EAlign align, SimpleSpriteSystemFont.FontStyle fontStyle)
	{
		Rect rec = CreateRect(width, height);
		SetText(rec, text, color, align, fontStyle);
		return rec;
	}

	// 矩形生成
	public Rect CreateRect(float width, float height)
	{
		float x = 0;
		float y = 0;
		bool check = true;
		// Candidates are tried in this order: right of the last rectangle added, then below any
		// rectangle (y + height), right of any, above any (y - height), left of any, and finally
		// the origin.
		if(m_RectList.Count > 0){
			// 矩形候補1.
			if(check == true){
				Rect rec = m_RectList[m_RectList.Count-1];
				x = rec.x + rec.width;
				y = rec.y;
				if(checkRect(x, y, width, height) == true){
					check = false;	// 候補決定.
				}
			}
			// 矩形候補2.
			if(check == true){
				foreach(Rect rec in m_RectList){
					x = rec.x;
					y = rec.y + rec.height;
					if(checkRect(x, y, width, height) == true){
						check = false;	// 候補決定.
						break;
					}
				}
			}
			// 矩形候補3.
			if(check == true){
				foreach(Rect rec in m_RectList){
					x = rec.x + rec.width;
					y = rec.y;
					if(checkRect(x, y, width, height) == true){
						check = false;	// 候補決定.
						break;
					}
				}
			}
			// 矩形候補4.
			if(check == true){
				foreach(Rect rec in m_RectList){
					x = rec.x;
					y = rec.y - height;
					if(checkRect(x, y, width, height) == true){
						check = false;	// 候補決定.
						break;
					}
				}
			}
			// 矩形候補5.
			if(check == true){
				foreach(Rect rec in m_RectList){
					x = rec.x - width;
					y = rec.y;
					if(checkRect(x, y, width, height) == true){
						check = false;	// 候補決定.
						break;
					}
				}
			}
			// 矩形候補6.
			if(check == true){
				x = 0;
				y = 0;
				if(checkRect(x, y, width, height) == true){
					check = false;	// 候補決定.
				}
			}
		}else{
			if(checkRect(x, y, width, height) == true){
				check = false;	// 候補決定.
			}
		}
		// The rectangle is stored at the last position tried, which is (0, 0) when no candidate
		// passed checkRect.
		Rect newRec = new Rect(x, y, width, height);
		m_RectList.Add(newRec);
		return newRec;
	}

	// 矩形チェック
	private bool checkRect(float x, float y, float width, float height)
	{
		if(x < 0){
			return false;
		}
		if(m_TextAreaSizeX < x+width){
			return false;
		}
		if(y < 0){
			return false;
		}
		if(m_TextAreaSizeY < y+height){
			return false;
		}
		// Here true means the spot is free; it turns false on the first overlap.
		bool hit = true;
		Rect rec = new Rect(x, y, width, height);
		foreach(Rect r in m_RectList){
			if(isHit(rec, r) == true){
				hit = false;
				break;
			}
		}
		return hit;
	}

	// 矩形が当たっているか
	private static bool isHit(Rect a, Rect b) {
		// The comparisons are strict, so rectangles that only share an edge do not hit. For a at
		// (0,0,64,32) and b at x 64, a.xMax 64 > b.xMin 64 is false, so candidates can sit flush.
		if(a.xMin < b.xMax) {
		  if(a.xMax > b.xMin) {
			if(a.yMin < b.yMax) {
			  if(a.yMax > b.yMin) {
				return true;
			  }
			}
		  }
		}
		return false;
	}

	// 矩形除去
	public void DestroyRect(Rect rect) {
		// Rect compares by value, so only the first stored rectangle equal to the given one is
		// removed.
		if(m_RectList.Contains(rect) == true){
			m_RectList.Remove(rect);
		}
	}

	// 全矩形除去
	public void DestroyRect() {
		m_RectList.Clear();
	}
}
