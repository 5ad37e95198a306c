/*
 * Holds mail limits and builds game objects that show text drawn into a shared system font
 * texture. The Create overloads make a named object on a layer and pass it to Setup; the shorter
 * Setup overloads fill in white text and left-middle alignment. The full Setup reserves a rect in
 * the font texture, queues the text with the writer, points the sprite's UVs and material at that
 * rect, and hides the object until the writer's completion callback shows it again.
 */
using System;
using UnityEngine;

////////////////////////////////////////////////////////////////////////
// 定義
class MailCommonDefine
{
	// アドレス帳定義
	public const int		c_AddressBookEntryMax		= 100;	// 最大登録アドレス帳数

	// 送信定義
	public const int		c_AddressSendMax			= 20;	// 最大送信数

	public const int		c_AddressLengthMax			= 12;	// アドレスの長さ制限
	public const int		c_SubjectLengthMax			= 25;	// 題名の長さ制限
}

////////////////////////////////////////////////////////////////////////
// システムフォント作成
public class MailCreateSystemFontObject
{
	////////////////////////////////////////////////////////
	public static GameObject Create(
																string					name,					// オブジェクト名
																float						width,
																float						height,
																string					text, 					// テキスト
																FontRenderTexture.EAlign	align,
																SharedSystemFont3Script	sharedSystemFont,		// システムフォント
																TextWriterScript			textWriter, 			// テキストライター
																int							layer,					// レイヤー
																Func<GameObject, SpriteRoot>	func				// ラスタライズ後のスプライトを取得する関数
	) {
	
		// 作成
		GameObject	rasterizeGameObject = new GameObject(name);
		rasterizeGameObject.layer			= layer;
		Setup( rasterizeGameObject, width, height, text, align, sharedSystemFont, textWriter, func );
		return rasterizeGameObject;
	}
	public static GameObject Create(
																string					name,					// オブジェクト名
																float						width,
																float						height,
																string					text, 					// テキスト
																SharedSystemFont3Script	sharedSystemFont,		// システムフォント
																TextWriterScript			textWriter, 			// テキストライター
																int							layer,					// レイヤー
																Func<GameObject, SpriteRoot>	func				// ラスタライズ後のスプライトを取得する関数
	) {
		// Without an alignment, text defaults to left-middle; color is white on both Create paths.
		return Create(
			name,	
			width,
			height,
			text,
			FontRenderTexture.EAlign.ALIGN_LEFT_MIDDLE,
			sharedSystemFont,
			textWriter,
			layer,					
			func					
		);
	}

	////////////////////////////////////////////////////////
	public static void Setup(
																GameObject				gameObject,
																float						width,
																float						height,
																string					text, 	// テキスト
																SharedSystemFont3Script	sharedSystemFont,		// システムフォント
																TextWriterScript			textWriter, 			// テキストライター
																Func<GameObject, SpriteRoot>	func					// ラスタライズ後のスプライトを取得する関数
	) {
		Setup( gameObject, width, height, text, Color.white, FontRenderTexture.EAlign.ALIGN_LEFT_MIDDLE, sharedSystemFont, textWriter, func );
	}

	public static void Setup(
																GameObject				gameObject,
																float						width,
																float						height,
																string					text, 	// テキスト
																FontRenderTexture.EAlign	align,
																SharedSystemFont3Script	sharedSystemFont,		// システムフォント
																TextWriterScript			textWriter, 			// テキストライター
																Func<GameObject, SpriteRoot>	func					// ラスタライズ後のスプライトを取得する関数
	) {
		Setup( gameObject, width, height, text, Color.white, align, sharedSystemFont, textWriter, func );
	}

	public static void Setup(
																GameObject				gameObject,
																float						width,
																float						height,
																string					text, 	// テキスト
																Color						color,
																FontRenderTexture.EAlign	align,
																SharedSystemFont3Script	sharedSystemFont,		// システムフォント
																TextWriterScript			textWriter, 			// テキストライター
																Func<GameObject, SpriteRoot>	func					// ラスタライズ後のスプライトを取得する関数
	) {

		// システムフォントにRECTを作成
		Rect	charaUvRect	= sharedSystemFont.CreateRect( width, height );

		// スプライトの初期化
		MailTextWriterContentHolderScript textWriterContent = gameObject.GetComponent<MailTextWriterContentHolderScript>();
		// Reusing an existing holder lets Setup run again on the same object without adding a
		// second component.
		if ( textWriterContent == null )
		{
			textWriterContent = gameObject.AddComponent<MailTextWriterContentHolderScript>();
		}
		// 書き込みが完了したときに表示する
		Action	callBackAfterWriteText = () =>{
			// Runs when the writer finishes this text; because Setup deactivates the object at its
			// end, the object stays hidden until then.
			gameObject.SetActive(true);
		};

		// システムフォントにテキスト書き込みを依頼し、書き込み領域(TextWriterContent)をゲット
		TextWriterScript.Content	content = textWriter.Add( sharedSystemFont, charaUvRect, text, color, align, callBackAfterWriteText);
		// The holder keeps the writer's content on the object.
		textWriterContent.Content		= content;

		// スプライトの取得
		SpriteRoot	sprite	= func(gameObject);

		// システムフォントのスプライトにUVサイズ変更を依頼
		sharedSystemFont.SetSpriteSizeUVs( sprite, charaUvRect.x, charaUvRect.y, charaUvRect.width, charaUvRect.height );
		// The sprite, obtained through the caller's func, gets UVs covering exactly the reserved
		// rect and the shared font's material, so it shows only its own text.
		sharedSystemFont.SetMaterial(sprite);

		// 書き込み終わったら有効化するので先に無効化しておく
		gameObject.SetActive(false);
	}
}
