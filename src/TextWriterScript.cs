/*
 * Queues text per shared font and writes it out one font at a time. Add records a Content under
 * its SharedSystemFontBaseScript. WriteText starts a coroutine that draws each font's batch
 * between DrawBegin and DrawEnd, calling each done callback right after its text is set, then
 * pauses m_WaitForSeconds. Add and Remove stop that coroutine before touching the lists.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TextWriterScript : MonoBehaviour
{
	#region CLASS
	public class Content
	{
		public Rect rect;
		public string text;
		public float size;
		public Color color;
		public FontRenderTexture.EAlign align;
		public System.Action done;
		public Content(Rect rect, string text, float size, Color color, FontRenderTexture.EAlign align, System.Action done) {
			this.rect = rect;
			this.text = text;
			this.size = size;
			this.color = color;
			this.align = align;
			this.done = done;
		}
	}
	#endregion // CLASS

	#region VARIABLE
	/// <summary>
	/// The pause also follows the last font, so the listClear step runs that long after the final
	/// batch.
	/// </summary>
	public float m_WaitForSeconds = 0.5f;
	private Dictionary<SharedSystemFontBaseScript, List<Content>> m_SharedSystemFontDictionary = new Dictionary<SharedSystemFontBaseScript, List<Content>>();
	#endregion // VARIABLE
	
	// テキストを流す.
	public void WriteText(bool listClear)
	{
		// It is started by name because StopCoroutine with a string only stops coroutines started
		// that way.
		StartCoroutine("coWriteText", listClear);
	}

	// テキストを流すCo
	private IEnumerator coWriteText(bool listClear)
	{
		// Fonts are visited in dictionary order, which need not match the order they were added.
		foreach(KeyValuePair<SharedSystemFontBaseScript, List<Content>> pair in m_SharedSystemFontDictionary){
			SharedSystemFontBaseScript script = pair.Key;
			script.DrawBegin();
			List<Content> contentList = pair.Value;
			foreach(Content content in contentList){
				// Content stores no font style, so this overload draws with FontStyle.None.
				script.SetText(content.rect, content.text, content.size, content.color, content.align);
				if(content.done != null){
					content.done.Invoke();
				}
			}
			script.DrawEnd();

			yield return new WaitForSeconds(m_WaitForSeconds);
		}
		if(listClear == true){
			// Without listClear the same batches are drawn again on the next WriteText.
			m_SharedSystemFontDictionary.Clear();
		}
	}

	// コンテンツ追加.
	public Content Add(SharedSystemFontBaseScript sharedSystemFont, Rect rect, string text, System.Action done = null){
		// Overloads without a size use 20; without a color, white; without an alignment,
		// ALIGN_CENTER_MIDDLE.
		return Add(sharedSystemFont, rect, text, Color.white, FontRenderTexture.EAlign.ALIGN_CENTER_MIDDLE, done);
	}
	public Content Add(SharedSystemFontBaseScript sharedSystemFont, Rect rect, string text, Color color, System.Action done = null){
		return Add(sharedSystemFont, rect, text, color, FontRenderTexture.EAlign.ALIGN_CENTER_MIDDLE, done);
	}
	public Content Add(SharedSystemFontBaseScript sharedSystemFont, Rect rect, string text, FontRenderTexture.EAlign align, System.Action done = null){
		return Add(sharedSystemFont, rect, text, Color.white, align, done);
	}
	public Content Add(SharedSystemFontBaseScript sharedSystemFont, Rect rect, string text, Color color, FontRenderTexture.EAlign align, System.Action done = null){
		return Add(sharedSystemFont, rect, text, 20.0f, color, align, done);
	}
	public Content Add(SharedSystemFontBaseScript sharedSystemFont, Rect rect, string text, float size, System.Action done = null){
		return Add(sharedSystemFont, rect, text, size, Color.white, FontRenderTexture.EAlign.ALIGN_CENTER_MIDDLE, done);
	}
	public Content Add(SharedSystemFontBaseScript sharedSystemFont, Rect rect, string text, float size, Color color, System.Action done = null){
		return Add(sharedSystemFont, rect, text, size, color, FontRenderTexture.EAlign.ALIGN_CENTER_MIDDLE, done);
	}
	public Content Add(SharedSystemFontBaseScript sharedSystemFont, Rect rect, string text, float size, FontRenderTexture.EAlign align, System.Action done = null){
		return Add(sharedSystemFont, rect, text, size, Color.white, align, done);
	}
	public Content Add(SharedSystemFontBaseScript sharedSystemFont, Rect rect, string text, float size, Color color, FontRenderTexture.EAlign align, System.Action done = null)
	{
		// 処理停止.
		StopCoroutine("coWriteText");
		// Stopping first keeps the coroutine from enumerating a dictionary or list that changes
		// under it, which would throw InvalidOperationException.
		Content content = new Content(rect, text, size, color, align, done);
		List<Content> contentList = null;
		if(m_SharedSystemFontDictionary.ContainsKey(sharedSystemFont) == true){
			contentList = m_SharedSystemFontDictionary[sharedSystemFont];
		}else{
			contentList = new List<Content>();
			m_SharedSystemFontDictionary.Add(sharedSystemFont, contentList);
		}
		contentList.Add(content);
		return content;
	}

	// 消去
	public void Remove()
	{
		// 処理停止.
		StopCoroutine("coWriteText");
		foreach(KeyValuePair<SharedSystemFontBaseScript, List<Content>> pair in m_SharedSystemFontDictionary){
			List<Content> contentList = pair.Value;
			// The keys stay, so a later WriteText still calls DrawBegin and DrawEnd for each font
			// with nothing between them.
			contentList.Clear();
		}
	}

	// 消去
	public void Remove(Content content)
	{
		// 処理停止.
		StopCoroutine("coWriteText");
		foreach(KeyValuePair<SharedSystemFontBaseScript, List<Content>> pair in m_SharedSystemFontDictionary){
			List<Content> contentList = pair.Value;
			if(contentList.Contains(content)){
				contentList.Remove(content);
				// Only the first list holding the item is changed.
				break;
			}
		}
	}

	// 消去
	public void Remove(SharedSystemFontBaseScript script)
	{
		// The coroutine is stopped only when the font has a batch; otherwise nothing changes.
		if(m_SharedSystemFontDictionary.ContainsKey(script) == true){
			// 処理停止.
			StopCoroutine("coWriteText");
			List<Content> contentList = m_SharedSystemFontDictionary[script];
			contentList.Clear();
		}
	}
}
