/*
 * Three request phases, ordered: Waiting 0, Reading 1, Done 2.
 */
using UnityEngine;

namespace HTTP
{
    public enum RequestState
    {
        Waiting, //通信中
        Reading, //通信は終了し、レスポンスを待っている
        Done, //レスポンスを返信完了。
    };
}
