/*
 * Provides random decisions: a yes or no result for a percentage, and a weighted pick of a
 * dictionary key. One variant can also return no key at all. Every method draws from
 * UnityEngine.Random.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

//確率計算クラス
public static class ProbabilityCalclator {

    //int型で確率値を渡す
    public static bool DetectFromPercent(int percent) {
        // The int is widened to float, so 30 behaves exactly like 30f.
        return DetectFromPercent((float)percent);
    }

    //float型で確率値を渡す
    public static bool DetectFromPercent(float percent) {

        // floatを文字列化して小数点以下の長さを調べる
        int decimalLength = 0;
        // The digits after the point set a scale so the test stays exact in integers. For example,
        // 12.5 has one decimal, so the scale is 10: the draw is an int in 0..999, and it returns
        // true when the draw is below 125, which is a 12.5% chance. 100 always returns true and 0
        // always returns false.
        if (percent.ToString(System.Globalization.CultureInfo.InvariantCulture).IndexOf(".") > 0) {

            //小数点以下の桁数を調べる
            decimalLength = percent.ToString(System.Globalization.CultureInfo.InvariantCulture).Split('.')[1].Length;
        }

        // 小数点以下桁数の10のべき乗を取得する
        var decimalMagnitude = (int)Mathf.Pow(10, decimalLength);

        // 100を10のべき乗で乗算
        var transformedPercent = decimalMagnitude * 100;

        // 元の値を10のべき乗で乗算して整数化しておく
        var transformedTargetPer = (int)(decimalMagnitude * percent);

        // 0から整数化した100の間で乱数
        var randomNum = UnityEngine.Random.Range( 0 , transformedPercent);

        // 乱数の値が整数化した確率値より小さければTrueを返す
        return (randomNum < transformedTargetPer);

    }

    //dictのKeyと出現パーセントの値で、指定したパーセントでKeyを当選判定する
    //Keyは1人1つの指定となります
    //（100%で指定すれば 1 or 2 、 50% + 50% は 1 and 1 の当選が可能です）
    public static T DetermineFromDict<T>(Dictionary<T, int> targetDict) {

        //パラメータをfloatに変換して自分を呼ぶ
        var toFloatDict = new Dictionary<T, float>();

        foreach(var element in targetDict) {
            toFloatDict.Add(element.Key, element.Value);
        }

        // The values are only converted to float, so the relative weights stay the same.
        return DetermineFromDict<T>(toFloatDict);
    }


    //dictのKeyと出現パーセントの値で、指定したパーセントでKeyを当選判定する
    //Keyは1人1つの指定となります
    //（100%で指定すれば 1 or 2 、 50% + 50% は 1 and 1 の当選が可能です）
    public static T DetermineFromDict<T>(Dictionary<T, float> targetDict) {

        //全ての値を足す
        float totalPer = 0.0f;
        // The weights need not total 100, because the draw is scaled to their sum.
        foreach(var per in targetDict.Values) {
            totalPer += per;
        }

        //ランダムな数を生成
        float generatedNum = UnityEngine.Random.Range(0.0f , totalPer);

        // 流石にエラーを返せないのでリストの先頭にあるKeyを返して争いを鎮める
        T ret = new List<T>(targetDict.Keys)[0];

        // The draw is reduced by each weight in turn, and the first key that brings it to 0 or
        // below wins. For example, with {A:30, B:70} and a draw of 45, subtracting 30 leaves 15,
        // then subtracting 70 leaves -55, so B wins. An empty dictionary throws earlier, when the
        // first key is read.
        foreach(var cell in targetDict) {
            generatedNum -= cell.Value;
            if(generatedNum <= 0) {
                ret = cell.Key;
                break;
            }
        }

        return ret;
    }


    //dictのKeyと出現パーセントの値で、指定したパーセントでKeyを当選判定する
    //Keyは1人1つの指定となります
    //Missingが含まれるケースが1人もいないケースの場合
    public static T DetermineFromDictIncludeMissing<T>(Dictionary<T, float> targetDict , float totalPer) {

        //Nullを含まれる可能性を計算する
        float toTalPerNoSetted = totalPer;

        //全ての値を足す
        foreach(var per in targetDict.Values) {
            // This leaves the share of totalPer that no key claims. For example, a totalPer of 100
            // with weights summing to 60 leaves 40.
            toTalPerNoSetted -= per;
        }

        //ランダムな数を生成
        float generatedNum = UnityEngine.Random.Range(0.0f , totalPer);

        //Nullになる値をランダムで求める（50%で完全にNULLになる上限に引いていく）
        float generatedMissingNum = UnityEngine.Random.Range(0.0f , toTalPerNoSetted / 2.0f );

        //累積値を引く
        generatedNum -= generatedMissingNum;

        //誰も当選しなかった場合
        if(generatedNum <= 0) {
            // A random amount up to half the unclaimed share is subtracted from the draw first.
            // With the 40 above, a draw of 15 minus a missing draw of 18 gives -3, so no key wins
            // and default(T) is returned.
            return default(T);
        }

        //誰かは当選したのでチェック
        foreach(var cell in targetDict) {
            generatedNum -= cell.Value;

            //累積値に満たしたの当選した場合
            if(generatedNum <= 0) {
                return cell.Key;
            }
        }

        //累積が満たなかったの場合（発生しないはず）
        return default(T);
    }
}
