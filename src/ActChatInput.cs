/*
 * Maps chat IDs to localized text through a fixed table of five text IDs, indexed by the
 * ACT_CHAT_ID value. Awake writes each entry into the SpriteText at the same index, and
 * GetChatMessage looks up a single entry.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

[AddComponentMenu( "Scripts/Act/Ui/ChatInput" )]
public class ActChatInput : MonoBehaviour
{
		protected static readonly ReadOnlyCollection<ushort> enumTextID_Balloons = Array.AsReadOnly(
				new ushort[] { 2335, 2333, 2334, 2339, 2392 } );

		[SerializeField]
		protected SpriteText[]		textMessage   = null;

		protected void Awake()
		{
				int _last_text_id = enumTextID_Balloons.Count - 1;
				// textMessage needs at least as many elements as the table, or indexing throws.
				for ( int _ix = _last_text_id; _ix >= 0; _ix-- )
				{
						textMessage[ _ix ].Text = string.Format( MLTable.GetString( enumTextID_Balloons[ _ix ] ) );
				}
		}

		/// <summary>
		/// 吹き出しメッセージ文字列取得
		/// </summary>
		/// <param name="_enum_chat_id">Enum chat identifier.</param>
		public static string GetChatMessage( ACT_CHAT_ID _enum_chat_id )
		{
				int _ix = ( int )_enum_chat_id;
				if ( _ix >= 0 && _ix < enumTextID_Balloons.Count )
				{
						return string.Format( MLTable.GetString( enumTextID_Balloons[ _ix ] ) );
				}
				// Out-of-range IDs, negative ones included, give an empty string.
				return string.Empty;
		}
}
