/*
 * Keeps a money balance in PlayerPrefs next to a check string built from the amount and the device
 * identifier. GetMoney recomputes that string and, on a mismatch, resets the balance to 7 and
 * rewrites both keys; SetMoney writes both keys and saves; Add reads through GetMoney and writes
 * through SetMoney.
 */
using System.Collections.Generic;
using UnityEngine;

public class CMoney
{
    public static int GetMoney()
    {
        int money = PlayerPrefs.GetInt("money");
        string hash = CalculateHash(money);
        if (!PlayerPrefs.GetString("mhash").Equals(hash))
        {
            money = 7;
            hash = CalculateHash(money);
            PlayerPrefs.SetInt("money", money);
            PlayerPrefs.SetString("mhash", hash);
        }
        return money;
    }

    public static void SetMoney(int val)
    {
        PlayerPrefs.SetInt("money", val);
        PlayerPrefs.SetString("mhash", CalculateHash(val));
        PlayerPrefs.Save();
    }

    public static void Add(int add)
    {
        int money = GetMoney();
        money += add;
        SetMoney(money);
    }

    static List<byte> digits = new List<byte>();
    static string CalculateHash(int money)
    {
        digits.Clear();
        // Digits are collected least significant first; zero or a negative amount gives no digits
        // and an empty check string.
        for (int a = money; a > 0; a = a / 10)
        {
            digits.Add((byte)(a % 10));
        }
        string deviceId = SystemInfo.deviceUniqueIdentifier;
        int length = digits.Count;
        string result = string.Empty;
        byte val = (byte)length;
        for (int i = 0; i < digits.Count; i++)
        {
            val += digits[i];
        }
        for (int a = digits.Count - 1; a >= 0; a--)
        {
            // As a counts down, length-1-a counts up from 0, so the most significant digit pairs
            // with the first character of the device identifier.
            val += System.Convert.ToByte(deviceId[length - 1 - a]);
            byte b = System.Convert.ToByte(System.Convert.ToChar(digits[a] ^ val));
            result += b;
        }
        return result;
    }
}
