/*
 * Parses JSON text into nested dictionaries and lists by recursive descent over one string, using
 * a cursor that all the readers share. parse normalizes line endings and hands off to jObject.
 * jObject and jArray call jValue for each value, and jValue picks jString, jNumber, jObject,
 * jArray or a literal reader from the next character. Each reader expects the cursor at a given
 * spot and leaves it just past what it consumed, so the calls only work in this order on one
 * instance. Errors are thrown with the cursor position in the message.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;
using UnityEngine;

public class ServerSimpleJSON
{

    /// <summary>
    /// Text being parsed; parse replaces it with a copy whose line endings are normalized.
    /// </summary>
    private string stBuffer;
    /// <summary>
    /// Cursor into stBuffer; every reader moves it forward past what it consumes.
    /// </summary>
    private int iIndex;
    /// <summary>
    /// Starts at 1 and is raised by skipSpace for each newline it passes; nothing shown here reads
    /// it.
    /// </summary>
    private int iLine;
    /// <summary>
    /// When true, jNumber returns the raw numeric text instead of a float or long.
    /// </summary>
    private bool boolAllString;


    //コンストラクタ
    public ServerSimpleJSON( string stJSONString, bool boolAllString = true)
    {
        stBuffer = stJSONString;
        iIndex = 0;
        iLine = 1;
        this.boolAllString = boolAllString;
    }

    //構文解析を開始し、結果をオブジェクトで返す
    public Dictionary<string, object> parse()
    {
        try
        {
            // CRLF is replaced first so "\r\n" becomes one '\n' rather than two, and lone CR then
            // becomes '\n', so skipSpace counts each line break once.
            stBuffer = stBuffer.Replace("\r\n", "\n").Replace("\r", "\n");
            return jObject();
        }
        catch( System.Exception e)
        {
            throw e;
        }
    }


    //文字配列のインデックスを進める
    public void updateIndex()
    {
        iIndex++;
    }


    //文字配列のインデックスを戻す
    public void backwardIndex()
    {
        iIndex--;
    }


    //空白をスキップ
    public void skipSpace()
    {
        // Reading past the end of the buffer here throws IndexOutOfRangeException from the string
        // indexer.
        while (stBuffer[iIndex] == ' ' || stBuffer[iIndex] == '\t' || stBuffer[iIndex] == '\n')
        {
            if (stBuffer[iIndex] == '\n')
            {
                iLine++;
            }

            iIndex++;
        }
    }


    //キーワードかどうか
    public bool checkChar(char chKeyword)
    {
        // Moves the cursor only on a match, so a caller can test and then throw with the position
        // unchanged.
        if (stBuffer[iIndex] == chKeyword)
        {
            iIndex++;
            return true;
        }
        return false;
    }


    //JSオブジェクトかどうか
    public Dictionary<string, object> jObject()
    {
        Dictionary<string, object> objDictionary = new Dictionary<string, object>();

        if (!checkChar('{'))
        {
            throw new System.Exception(iIndex + ": オブジェクトは '{' ではじまるべきです、'{' がありません");
        }

        skipSpace();
        // Reads members until '}'; a comma after a member is consumed if present. Example: for
        // {"a":1} it reads key a and value 1, sees '}' and exits.
        while (stBuffer[iIndex] != '}')
        {
            skipSpace();

            if (!checkChar('"'))
            {
                throw new System.Exception(iIndex + ": オブジェクトの最初の要素はダブルクォートで囲まれたオブジェクト名であるべきです、ダブルクォートがありません");
            }

            // checkChar already consumed the opening quote, so jString starts inside the key.
            string key = jString();

            skipSpace();

            if (!checkChar(':'))
            {
                throw new System.Exception(iIndex + ": オブジェクト名の次はコロンであるべきです、コロンがありません");
            }

            skipSpace();

            // A repeated key overwrites the earlier value.
            objDictionary[key] = jValue();

            skipSpace();

            //次の要素があればカンマを読み飛ばす
            if (stBuffer[iIndex] == ',')
            {
                updateIndex();
            }
        }


        skipSpace();

        //オブジェクトの最後 '}'があるか判定
        if (!checkChar('}'))
        {
            throw new System.Exception(iIndex + ": オブジェクトの最後は '}' であるべきです、'}'がありません");
        }

        return objDictionary;
    }


    //文字かどうか
    public string jString()
    {
        // Starts just after the opening quote; a backslash also skips the next character, so \"
        // does not end the string. Example: for abc" with iStart 5, the loop stops at 8, the
        // cursor moves to 9, and Substring(5, 9-5-1) yields abc.
        int iStart = iIndex;

        while (stBuffer[iIndex] != '"')
        {
            if( stBuffer[iIndex] == '\\' )
            {
                updateIndex();
            }
            updateIndex();
        }

        //閉じのダブルクォートのためにもう一桁ずらす
        updateIndex();

        return Regex.Unescape( stBuffer.Substring(iStart, iIndex - iStart - 1)) ;
    }


    //値の判定
    public object jValue()
    {
        //次の文字による分岐
        switch (stBuffer[iIndex])
        {
            case '"':
                updateIndex();
                return jString();

            case '-':
            case '0':
            case '1':
            case '2':
            case '3':
            case '4':
            case '5':
            case '6':
            case '7':
            case '8':
            case '9':
                return jNumber();

            case '{':
                //再帰的にjObjectを呼び出す
                return jObject();

            case '[':
                updateIndex();
                return jArray();

            case 'T':
            case 't':
                updateIndex();
                return jTrue();

            case 'F':
            case 'f':
                updateIndex();
                return jFalse();

            case 'N':
            case 'n':
                updateIndex();
                return jNull();

            default:
                throw new System.Exception(iIndex + ": 値の最初の文字は、'\"', '-', '0～9', '{', '[', 't', 'f', 'n' であるべきです、構文解析を中止します");
        }
    }


    //数字判定
    public object jNumber()
    {
        int iStart = iIndex;

        // The number's text runs up to the next '}', ']' or ','.
        while (stBuffer[iIndex] != '}' && stBuffer[iIndex] != ']' && stBuffer[iIndex] != ',' )
        {
            updateIndex();
        }

        string stValue = stBuffer.Substring(iStart, iIndex - iStart );

        if( boolAllString )
        {
            return stValue;
        }


        long  iValue;
        float flValue;

        // Text containing a dot becomes an invariant-culture float, anything else a long. Example:
        // "3.5" gives 3.5f and "-12" gives -12L.
        if (stValue.IndexOf('.') >= 0)
        {
            if (!float.TryParse(stValue, NumberStyles.Float, CultureInfo.InvariantCulture, out flValue))
            {
                throw new System.Exception(iIndex + ": 値（浮動小数点）の取得に失敗しました、構文解析を中止します");
            }
            return ( object )flValue ;
        }
        else
        {
            if (!long.TryParse(stValue, out iValue))
            {
                throw new System.Exception(iIndex + ": 値（整数）の取得に失敗しました、構文解析を中止します");
            }
            return ( object )iValue;
        }
    }


    //配列
    public List<object> jArray()
    {
        // Called with the cursor just past '['; a comma after each element is consumed if present.
        List<object> objArray = new List<object>();

        skipSpace();
        while (stBuffer[iIndex] != ']')
        {
            skipSpace();
            objArray.Add(jValue());

            skipSpace();

            //カンマがあるかどうかを判定（無ければスキップのみ）
            if (stBuffer[iIndex] == ',')
            {
                updateIndex();
            }
        }

        skipSpace();

        //オブジェクトの最後 ']'があるか判定
        if (!checkChar(']'))
        {
            throw new System.Exception(iIndex + ": 配列の最後は ']' であるべきです、']'がありません");
        }

        return objArray;
    }


    //True判定
    public bool jTrue()
    {
        // The first letter was already consumed, so only the remaining three letters are compared,
        // upper-cased, which also accepts "True" and "TRUE".
        if (stBuffer.Substring(iIndex, 3).ToUpper() == "RUE")
        {
            iIndex += 3;
            return true;
        }
        throw new System.Exception(iIndex + ": true を検知できませんでした");
    }


    //False判定
    public bool jFalse()
    {
        if (stBuffer.Substring(iIndex, 4).ToUpper() == "ALSE")
        {
            iIndex += 4;
            return false;
        }
        throw new System.Exception(iIndex + ": false を検知できませんでした");
    }


    //Null判定
    public object jNull()
    {
        if (stBuffer.Substring(iIndex, 3).ToUpper() == "ULL")
        {
            iIndex += 3;
            return null;
        }
        throw new System.Exception(iIndex + ": null を検知できませんでした");
    }
}
