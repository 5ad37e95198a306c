namespace Shop
{
	using System;
	using System.Collections.Generic;
	using UnityEngine;

	/// <summary>
	/// Every accessor reads or writes through GetCIResponse, so implementations must return a
	/// non-null response before these are used.
	/// </summary>
	public abstract class INetAccessRequest
	{
		public Action m_OnErrorHandler;

		/// <summary>
		/// bool型に変換して状態チェック
		/// </summary>
		public bool IsError()
		{
			// Any non-zero res_code counts as an error.
			return this.res_code != 0;
		}

		/// <summary>
		/// エラー状態を戻す
		/// </summary>
		public void Clear()
		{
			// Clear only resets res_code; error and type keep their values.
			this.res_code = 0;
		}

		/// <summary>
		/// CIResponseクラスを戻すメソッド
		/// </summary>
		/// <returns>CIResponseクラス</returns>
		public abstract CIResponse GetCIResponse();

		/// <summary>
		/// CIResponse.res_code用のアクセサ
		/// </summary>
		public int res_code
		{
			get { return this.GetCIResponse().res_code; }
			set { this.GetCIResponse().res_code = value; }
		}

		/// <summary>
		/// CIResponse.error用のアクセサ
		/// </summary>
		public string error
		{
			get { return this.GetCIResponse().error; }
			set { this.GetCIResponse().error = value; }
		}

		/// <summary>
		/// CIResponse.type用のアクセサ
		/// </summary>
		public ServerConst.RESPONSE_TYPE type
		{
			get { return this.GetCIResponse().type; }
			set { this.GetCIResponse().type = value; }
		}

		/// <summary>
		/// ServerWebRequestオブジェクトを作成する抽象メソッド
		/// </summary>
		/// <param name="dlgt">ServerWebRequestで使用するコールバック</param>
		/// <returns>作成されたServerWebRequestオブジェクト</returns>
		public abstract ServerWebRequest CreateRequest(ServerWebRequest.ResponseDelegate dlgt);

		/// <summary>
		/// レスポンスを解釈する抽象メソッド
		/// </summary>
		/// <param name="dict">パース済みのレスポンスDictionary</param>
		public abstract void Parse(Dictionary<string, object> dict);

		/// <summary>
		/// 強制的にダミーデータにアクセスするかどうかを取得する仮想メソッド
		/// </summary>
		/// <returns>ダミーデータにアクセスする場合にはtrue</returns>
		public virtual bool ForceDumyAccess()
		{
			return false;
		}

		/// <summary>
		/// ダミーレスポンスを返す仮想メソッド
		/// </summary>
		/// <returns>ダミーレスポンスの文字列</returns>
		public virtual string LoadResponseFile()
		{
			return string.Empty;
		}
	}
}
