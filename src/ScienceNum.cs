/*
 * Arbitrary-length signed decimal integer used for in-game quantities: num holds the digits least
 * significant first (123 is [3,2,1]) and isPositive holds the sign. Add does same-sign addition
 * and different-sign subtraction digit by digit and strips high zeros, and the arithmetic is built
 * on it. Subtract negates and adds; Multiply(float) scales the factor to an integer, multiplies
 * digit by digit and drops the scaled digits again; Multiply(ScienceNum) sums shifted digit
 * products. Division by another ScienceNum returns only an approximate float ratio from the three
 * leading digits of each value. Values of five or more digits print as a mantissa with two
 * decimals and a power of ten.
 */
using System.Collections.Generic;
using UnityEngine;

public struct ScienceNum
{
    /// <summary>
    /// Digits kept after the leading one: mantissas hold c_accuracy + 1 = 3 significant digits, and
    /// Multiply(float) keeps three extra decimal digits of its factor.
    /// </summary>
    const int c_accuracy = 2;
    /// <summary>
    /// Least significant digit first; null or empty means zero.
    /// </summary>
    public List<int> num;
    public bool isPositive;

    public static ScienceNum Add(ScienceNum num1, ScienceNum num2)
    {
        // Works on a copy, so num1 is left unchanged.
        ScienceNum scienceNum = new ScienceNum(num1);
        scienceNum.Add(num2);
        return scienceNum; 
    }

    public ScienceNum(ScienceNum scienceNum)
    {
        // A fresh list, so changing the copy never changes the source; a null source list becomes
        // an empty one, which is zero.
        num = new List<int>();
        if (scienceNum.num != null)
        {
            num.AddRange(scienceNum.num);
        }
        isPositive = scienceNum.isPositive;
    }

    public ScienceNum(float baseNum, int power, bool isPositive = true)
    {
        this.isPositive = isPositive;
        num = new List<int>();
        Init(baseNum, power, isPositive);
    }


    public ScienceNum(string value)
    {
        isPositive = true;
        num = new List<int>();
        // Null or empty text is zero.
        if (string.IsNullOrEmpty(value))
        {
            Init(0);
            return;
        }

        // Accepts text like "1.5E3" (1500) or "-2E2" (-200), with the mantissa's sign setting
        // isPositive; more than one E is logged and leaves zero. Text without E must parse as an
        // int.
        if (value.Contains("E"))
        {//科学计数
            
            //分割值
            string[] strs = value.Split('E');
            if (strs == null || strs.Length > 2)
            {
                Debug.LogError("ScienceNum is Wrong =="+value);
                return;
            }
            else if (strs.Length == 1)
            {
                Init(int.Parse(strs[0]));
            }
            else if (strs.Length == 2)
            {
                float baseNum = float.Parse(strs[0]);
                Init(Mathf.Abs(baseNum), int.Parse(strs[1]), baseNum >= 0);
            }
        }
        else
        {
            int intValue = int.Parse(value);
            Init(intValue);
        }

        
    }

    public ScienceNum(int num)
    {
        this.num = new List<int>();
        isPositive = true;
        Init(num);
    }

    /// <summary>
    /// 初始化
    /// </summary>
    /// <param name="baseNum"></param>
    /// <param name="power"></param>
    void Init(float baseNum,int power,bool isPositive = true)
    {
        this.isPositive = isPositive;
        // Keeps three significant digits: value is baseNum scaled by 10^min(power, 2), and its
        // digits fill the top three of the power + 1 positions while the lower ones are zero. 1.5
        // with power 3 gives value 150 and digits [0,0,5,1] = 1500; a negative power gives zero.
        // baseNum is expected below 10, since digits of value beyond the top position are dropped.
        int value = (int)(baseNum* Mathf.Pow(10, Mathf.Min(power,c_accuracy)));
        num = new List<int>();
        for (int i = 0; i < power + 1; i++)
        {
            if (power-i < c_accuracy + 1)
            {
                num.Add(value % 10);
                value = value / 10;
            }
            else
            {
                num.Add(0);
            }
        }
    }
    void Init(int num)
    {
        this.num = new List<int>();
        // Zero produces an empty list; digits are pushed least significant first.
        isPositive = num >= 0;
        num = Mathf.Abs(num);
        while (num>0)
        {
            int value = num % 10;
            this.num.Add(value);
            num = num / 10;
        }
    }

    /// <summary>
    /// 相加
    /// </summary>
    /// <param name="scienceNum"></param>
    public void Add(ScienceNum scienceNum)
    {
        // Adding zero returns early, before the high-zero stripping below.
        if(scienceNum.IsZero())
        {
            return;
        }

        // A null list, as in default(ScienceNum), just takes a copy of the addend.
        if (num == null)
        {
            this = new ScienceNum(scienceNum);
        }
        else
        {
            //判断符号，如果符号相同则相加
            if(isPositive == scienceNum.isPositive)
            {
                // Same signs: digitwise sum with carry, growing num as needed. For 95 + 7: 5 + 7 =
                // 12 gives 2 carry 1, 9 + 1 = 10 gives 0 carry 1, then 1 is appended, giving 102.
                int add = 0;
                for (int i = 0; i < Mathf.Max(scienceNum.num.Count, num.Count); i++)
                {
                    //储存相加结果
                    int sum = 0;
                    //如果下标没有超标
                    if (num.Count > i)
                    {
                        //添加计算结果
                        sum += num[i];
                    }
                    //如果下标没有超标
                    if (scienceNum.num.Count > i)
                    {
                        //添加计算结果
                        sum += scienceNum.num[i];
                    }
                    //添加进位
                    sum += add;

                    //获得新的进位
                    add = sum / 10;
                    //确保列表中存在下标
                    if (num.Count > i)
                    {
                        num[i] = sum % 10;
                    }
                    else
                    {
                        num.Add(sum % 10);
                    }
                }

                //存在进位  则需要进位
                while (add > 0)
                {
                    num.Add(add % 10);
                    add = add / 10;
                }
            }
            else
            {
                //比较
                if(CompireNum(scienceNum)==CompireResult.Less)
                {
                    //更换符号
                    isPositive = scienceNum.isPositive;

                    // Different signs and |this| < |other|: the result takes the other's sign and
                    // this is overwritten by other − this with borrowing, padding num with zeros.
                    // For 3 + (−10): 0 − 3 borrows and gives 7, then 1 − 1 gives 0, so [7,0],
                    // stripped to −7.
                    int minus = 0;
                    for (int i = 0; i < scienceNum.num.Count; i++)
                    {
                        //储存相加结果
                        int dif = 0;
                        //如果下标没有超标
                        if (num.Count > i)
                        {
                            //添加计算结果
                            dif += num[i];
                        }
                        else
                        {
                            num.Add(0);
                        }

                        //添加减去数
                        dif += minus;

                        //添加差
                        if (scienceNum.num[i] >= dif)
                        {
                            num[i] = scienceNum.num[i] - dif;
                            minus = 0;
                        }
                        else
                        {
                            num[i] = 10 + scienceNum.num[i] - dif;
                            minus = 1;
                        }
                    }
                }
                else
                {
                    //消减位数
                    int minus = 0;
                    // Different signs and |this| ≥ |other|: the other is subtracted in place with
                    // borrowing. For 105 + (−7): 5 − 7 borrows and gives 8, 0 − 1 borrows and
                    // gives 9, 1 − 1 gives 0, so [8,9,0], stripped to 98.
                    for (int i = 0; i < num.Count; i++)
                    {
                        //储存相加结果
                        int dif = 0;
                        //如果下标没有超标
                        if (num.Count > i && scienceNum.num.Count > i)
                        {
                            //添加计算结果
                            dif += scienceNum.num[i];
                        }

                        //添加减去数
                        dif += minus;

                        //添加差
                        if (num[i] >= dif)
                        {
                            num[i] = num[i] - dif;
                            minus = 0;
                        }
                        else
                        {
                            num[i] = 10 + num[i] - dif;
                            minus = 1;
                        }
                    }
                }
            }
        }

        //去0
        bool isOver = false;
        // Strips high-order zeros so Count equals the digit count; CompireNum and GetString rely
        // on that. Equal magnitudes cancel to an empty list, which is zero and positive.
        while (!isOver&&num != null && num.Count > 0)
        {
            if (num[num.Count - 1] == 0)
            {
                num.RemoveAt(num.Count - 1);
            }
            else
            {
                isOver = true;
            }
        }
        isPositive = isPositive || num.Count == 0;
    }

    /// <summary>
    /// 减
    /// </summary>
    /// <param name="scienceNum"></param>
    public void Subtract(ScienceNum scienceNum)
    {
        // Works on a copy so the argument's digits stay as they are; multiplying by −1 flips its
        // sign.
        ScienceNum temp = new ScienceNum(scienceNum);
        //取反
        temp.Multiply(-1);
        Add(temp);
    }
    /// <summary>
    /// 数值乘法
    /// </summary>
    /// <param name="value"></param>
    public void Multiply(float value)
    {
        // Turns the factor into an integer: values below 1 are multiplied by 10 until they reach
        // 1, then three more times, with pow counting every step. 0.25 becomes 2.5 (pow 1), then
        // 2500 (pow 4).
        float abs_value = Mathf.Abs(value);
        int pow = 0;
        //绝对值<1  将将其乘10，便于转化
        while(abs_value>0&&abs_value<1)
        {
            abs_value *= 10;
            pow++;
        }
        //将数扩大，便于拆分
        for (int i = 0; i < c_accuracy+1; i++)
        {
            abs_value *= 10;
            pow++;
        }

        //将浮点数转换为整数
        int intValue = 0;
        try
        {
            // Convert.ToInt32 rounds to the nearest integer. A scaled factor outside int range
            // (|value| above about 2.1 million, or infinity) throws; the exception is only logged
            // and intValue stays 0, so the result becomes zero.
            intValue = System.Convert.ToInt32(abs_value);
        }
        catch(System.Exception e)
        {
            Debug.LogError("Value :"+value);
            Debug.LogError("abs_value :" + abs_value);
            Debug.LogError(e);
        }

        //自身置为0
        if (value!=0)
        {
            //克隆一个自己
            ScienceNum clone_self = new ScienceNum(this);
            // The digits are rebuilt from the clone; the sign is left as it is and flipped below
            // only for a negative factor.
            num.Clear();
            num.Add(0);

            // Multiplies the clone by each digit of intValue, shifted n places, and sums: 30 ×
            // 2500 = 30×5×100 + 30×2×1000 = 75000.
            int n = 0;
            while (intValue > 0)
            {
                //乘以当前一位数
                ScienceNum newScienceNum = MultiplyUnit(clone_self, intValue % 10);
                //向前补0
                for (int i = n; i > 0; i--)
                {
                    newScienceNum.num.Insert(0, 0);
                }

                //累加结果
                Add(newScienceNum);

                //intValue去除当前位数
                intValue = intValue / 10;
                n++;
            }

            //如果数值小于0  则符号取反
            if (value < 0)
            {
                isPositive = !isPositive;
            }
        }
        else
        {
            num.Clear();
            num.Add(0);
        }

        //去除指数
        while (pow>0&&num!=null&&num.Count>0)
        {
            num.RemoveAt(0);
            pow--;
        }
    }

    /// <summary>
    /// 数值除法
    /// </summary>
    /// <param name="value"></param>
    public void Division(float value)
    {
        // Multiplies by 1/value, so the quotient carries Multiply's truncation: 10 / 3 uses
        // 0.333…, giving 3. A zero divisor is only logged; 1/0 is infinity, which Multiply turns
        // into zero.
        if(value == 0)
        {
            Debug.LogError("不能除0");
        }

        //取倒数
        value = 1 / value;
        //乘法
        Multiply(value);
    }

    /// <summary>
    /// 科学计数数值除法
    /// </summary>
    /// <param name="scienceNum"></param>
    /// <returns></returns>
    public float Division(ScienceNum scienceNum)
    {
        //指数
        int power = 0;
        // power is the difference in digit counts, with a null list counting as no digits. Ratios
        // more than three orders of magnitude apart are clamped to 10000 or 0. Signs are ignored,
        // so the result is never negative.
        if (num == null)
        {

            if (scienceNum.num == null)
            {
                power = 0;
            }
            else
            {
                power = 0 - scienceNum.num.Count;
            }
        }
        else
        {
            if (scienceNum.num == null)
            {
                power = num.Count;
            }
            else
            {
                power = num.Count - scienceNum.num.Count;
            }
        }

        //限定除数
        if (power > 3)
        {
            return 10000;
        }else if(power < -3)
        {
            return 0;
        }

        // Takes the leading three digits of each value, padded to three digits (30 becomes 300);
        // the value with more digits is then scaled by 10^|power|. For 1500 / 30: power 2,
        // dividend 150 × 100 = 15000, divisor 300, result 50.
        int dividend = GetForwardNum(c_accuracy+1);
        while(dividend!=0&&dividend<100)
        {
            dividend *= 10;
        }

        int divisor = scienceNum.GetForwardNum(c_accuracy + 1);
        while (divisor != 0 && divisor < 100)
        {
            divisor *= 10;
        }

        //确保幂相同的状态下相除
        if (power > 0)
        {
            //被除数比较大 被除数*10
            for (int i = 0; i < power; i++)
            {
                dividend *= 10;
            }
        }
        else
        {
            //除数比较大 除数*10
            for (int i = 0; i < -power; i++)
            {
                divisor *= 10;
            }
        }

        //除数为0
        if(divisor==0)
        {
            // A zero divisor yields 0 unless the power clamp has already returned.
            return 0;
        }

        return (float)dividend / divisor;
    }

    /// <summary>
    /// 比较科学计数法
    /// </summary>
    /// <param name="scienceNum"></param>
    /// <returns></returns>
    public CompireResult Compire(ScienceNum scienceNum)
    {
        // Orders by sign first, then by magnitude through CompireNum, reversing the magnitude
        // result when both values are negative.
        if (isPositive)
        {
            if (scienceNum.isPositive == false)
            {
                return CompireResult.Greater;
            }
            else
            {
                var result = CompireNum(scienceNum);
                switch (result)
                {
                    case CompireResult.Greater:
                        return CompireResult.Greater;
                    case CompireResult.Less:
                        return CompireResult.Less;
                    case CompireResult.Equal:
                        return CompireResult.Equal;
                }
                return CompireResult.Equal;
            }
        }
        else
        {
            if (scienceNum.isPositive == true)
            {
                return CompireResult.Less;
            }
            else
            {
                var result = CompireNum(scienceNum);
                switch (result)
                {
                    case CompireResult.Greater:
                        return CompireResult.Less;
                    case CompireResult.Less:
                        return CompireResult.Greater;
                    case CompireResult.Equal:
                        return CompireResult.Equal;
                }
                return CompireResult.Equal;
            }

        }
    }

    /// <summary>
    /// 乘法
    /// </summary>
    /// <param name="s2"></param>
    public void Multiply(ScienceNum s2)
    {
        // Zero times anything stays unchanged. Otherwise this is a schoolbook product: s2 times
        // each digit of this, shifted by the digit's position and summed, with the sign of both.
        if(IsZero())
        {
            return;
        }
        //克隆一个自己 用于计算
        ScienceNum temp = new ScienceNum(this);
        // Copying s2 gives it its own digit list before num.Clear(); otherwise x.Multiply(x),
        // whose s2 shares x's list, would clear its own factor.
        s2 = new ScienceNum(s2);
        num.Clear();
        //s2个位与temp个位相乘
        for (int i = 0; i < temp.num.Count; i++)
        {
            int thisNum = temp.num[i];
            int power = i;
            // Each digit of this, counted from the ones place, multiplies s2 through the float
            // multiply path and is shifted i places: 12 × 34 = 2×34 + 10×34 = 408.
            ScienceNum clone_s2 = s2 * thisNum;

            //向前补0
            for (int k = 0; k < power; k++)
            {
                clone_s2.num.Insert(0, 0);
            }

            //累加结果
            this.Add(clone_s2);
        }
        isPositive = num.Count == 0 || temp.isPositive == s2.isPositive;
    }

    /// <summary>
    /// 数值加法
    /// </summary>
    /// <param name="a"></param>
    /// <param name="b"></param>
    /// <returns></returns>
    public static ScienceNum operator +(ScienceNum a, ScienceNum b)
    {
        ScienceNum temp = new ScienceNum(a);
        temp.Add(b);
        return temp;
    }

    /// <summary>
    /// 取反
    /// </summary>
    /// <param name="a"></param>
    /// <returns></returns>
    public static ScienceNum operator -(ScienceNum a)
    {
        ScienceNum temp = new ScienceNum(a);
        // Negated copy with its own digit list; only the sign differs.
        temp.isPositive = !a.isPositive;
        return temp;
    }

    /// <summary>
    /// 数值减法
    /// </summary>
    /// <param name="a"></param>
    /// <param name="b"></param>
    /// <returns></returns>
    public static ScienceNum operator -(ScienceNum a, ScienceNum b)
    {
        ScienceNum temp = new ScienceNum(a);
        temp.Subtract(b);
        return temp;
    }

    /// <summary>
    /// 数值乘法
    /// </summary>
    /// <param name="a"></param>
    /// <param name="d"></param>
    /// <returns></returns>
    public static ScienceNum operator *(ScienceNum a, float d)
    {
        ScienceNum temp = new ScienceNum(a);
        temp.Multiply(d);
        return temp;
    }

    /// <summary>
    /// 数值乘法
    /// </summary>
    /// <param name="d"></param>
    /// <param name="a"></param>
    /// <returns></returns>
    public static ScienceNum operator *(float d, ScienceNum a)
    {
        ScienceNum temp = new ScienceNum(a);
        temp.Multiply(d);
        return temp;
    }

    /// <summary>
    /// 科学计数乘法
    /// </summary>
    /// <param name="a"></param>
    /// <param name="b"></param>
    /// <returns></returns>
    public static ScienceNum operator *(ScienceNum a, ScienceNum b)
    {
        ScienceNum temp = new ScienceNum(a);
        temp.Multiply(b);
        return temp;
    }

    /// <summary>
    /// 数值除法
    /// </summary>
    /// <param name="a"></param>
    /// <param name="d"></param>
    /// <returns></returns>
    public static ScienceNum operator /(ScienceNum a, float d)
    {
        ScienceNum temp = new ScienceNum(a);
        temp.Division(d);
        return temp;
    }

    /// <summary>
    /// 科学计数除法
    /// </summary>
    /// <param name="a"></param>
    /// <param name="d"></param>
    /// <returns></returns>
    public static float operator /(ScienceNum a, ScienceNum d)
    {
        // Unlike the other operators this yields a float: the approximate ratio from
        // Division(ScienceNum).
        ScienceNum temp = new ScienceNum(a);
        return temp.Division(d);
    }

    /// <summary>
    /// 等于
    /// </summary>
    /// <param name="lhs"></param>
    /// <param name="rhs"></param>
    /// <returns></returns>
    public static bool operator ==(ScienceNum lhs, ScienceNum rhs)
    {
        // Equality goes through Compire, so values with the same digits and sign are equal even
        // when their lists are different objects.
        return lhs.Compire(rhs) == CompireResult.Equal;
    }

    /// <summary>
    /// 不等于
    /// </summary>
    /// <param name="lhs"></param>
    /// <param name="rhs"></param>
    /// <returns></returns>
    public static bool operator !=(ScienceNum lhs, ScienceNum rhs)
    {
        return lhs.Compire(rhs) != CompireResult.Equal;
    }

    /// <summary>
    /// 大于
    /// </summary>
    /// <param name="a"></param>
    /// <param name="b"></param>
    /// <returns></returns>
    public static bool operator >(ScienceNum a, ScienceNum b)
    {
        return a.Compire(b) == CompireResult.Greater;
    }

    /// <summary>
    /// 小于
    /// </summary>
    /// <param name="a"></param>
    /// <param name="b"></param>
    /// <returns></returns>
    public static bool operator <(ScienceNum a, ScienceNum b)
    {
        return a.Compire(b) == CompireResult.Less;
    }

    /// <summary>
    /// 小于等于
    /// </summary>
    /// <param name="a"></param>
    /// <param name="b"></param>
    /// <returns></returns>
    public static bool operator <=(ScienceNum a, ScienceNum b)
    {
        // a ≤ b is defined as not Greater, and ≥ below as not Less.
        return a.Compire(b) != CompireResult.Greater;
    }

    /// <summary>
    /// 大于等于
    /// </summary>
    /// <param name="a"></param>
    /// <param name="b"></param>
    /// <returns></returns>
    public static bool operator >=(ScienceNum a, ScienceNum b)
    {
        return a.Compire(b) != CompireResult.Less;
    }

    /// <summary>
    /// 比较科学计数法的基本值
    /// </summary>
    /// <param name="scienceNum"></param>
    /// <returns></returns>
    CompireResult CompireNum(ScienceNum scienceNum)
    {
        // Magnitude only: more digits means larger; otherwise digits are compared from the most
        // significant down.
        if (num.Count > scienceNum.num.Count)
        {
            return CompireResult.Greater;
        }else if(num.Count < scienceNum.num.Count)
        {
            return CompireResult.Less;
        }

        for (int i = scienceNum.num.Count - 1; i >= 0; i--)
        {
            if (num[i] > scienceNum.num[i])
            {
                return CompireResult.Greater;
            }
            else if(num[i] < scienceNum.num[i])
            {
                return CompireResult.Less;
            }
        }

        return CompireResult.Equal;
    }

    /// <summary>
    /// 与数值相乘
    /// </summary>
    /// <param name="num"></param>
    /// <param name="unit"></param>
    /// <returns></returns>
    ScienceNum MultiplyUnit(ScienceNum num,int unit)
    {
        // Multiplies a copy by a single digit 0–9 with carry: [9,9] × 9 gives 81, so 1 carry 8,
        // then 89, so 9 carry 8, result [1,9,8] = 891. A zero digit returns an empty list, which
        // is zero.
        if(unit==0)
        {
            return new ScienceNum(0);
        }
        ScienceNum newScienceNum = new ScienceNum(num);
        int add = 0;
        for (int i = 0; i < newScienceNum.num.Count; i++)
        {
            int value = newScienceNum.num[i] * unit + add;
            add = (value) / 10;
            newScienceNum.num[i] = value % 10;
        }
        if(add>0)
        {
            newScienceNum.num.Add(add);
        }
        return newScienceNum;
    }

    public override string ToString()
    {
        return GetString();
    }

    /// <summary>
    /// 获得科学计数的字符串
    /// </summary>
    /// <returns></returns>
    public string GetString()
    {
        string str = "";
        if (num != null && num.Count != 0)
        {
            // Up to c_accuracy + 2 = 4 digits print in full with any high zeros skipped, e.g. 1234
            // prints as "1234"; an all-zero list prints "0".
            if (num.Count < c_accuracy+3)
            {
                // 1 0 0  1 0 0 正常列
                // 2 2 0
                // 0 2 2
                bool hasDigit = false;
                int count = num.Count;
                for (int i = 0; i < count; i++)
                {
                    int value = num[count - i - 1];
                    if (hasDigit)
                    {
                        str += value.ToString();
                    }
                    else if (value > 0)
                    {
                        hasDigit = true;
                        str += value.ToString();
                    }
                }
                if (str == "")
                {
                    str = "0";
                }

                if (isPositive == false)
                {
                    str = "-" + str;
                }
                return str;
            }
            else
            {
                // Five or more digits print as the leading digit, a point, the next two digits
                // (truncated, not rounded) and E with the count of remaining positions: 123456
                // gives "1.23E5" and 1299999 gives "1.29E6".
                str += (num[num.Count - 1]).ToString();
                str += ".";

                string n = "";
                //是否出现0
                bool k = false;
                for (int j = 2; j < c_accuracy + 2; j++)
                {
                    if (k == true)
                    {
                    }
                    else
                    {
                        n += (num[num.Count - j])
                            .ToString();
                        k = false;
                    }
                }
                str += n;
                str += "E";
                str += (num.Count - 1).ToString();

                    if (str == "")
                {
                    str = "0";
                }
                if (isPositive == false)
                {
                    str = "-" + str;
                }
                return str;
            }
        }
        else
        {
            return "0";
        }
    }

    /// <summary>
    /// Returns the leading value digits as an int, or the whole number when it is shorter: 12345
    /// with 3 gives 123, 45 with 3 gives 45. Zero gives 0, and the sign is ignored.
    /// </summary>
    public int GetForwardNum(int value)
    {
        int forwardNum = 0;

        if(IsZero())
        {
            return 0;
        }
        for (int i = 0; i < value; i++)
        {
            int index = num.Count - i - 1;
            if (index<0)
            {
                break;
            }
            int currentIndex = Mathf.Min(num.Count - 1,value-1);
            int pow = (int)(Mathf.Pow(10, currentIndex - i));
            int r = num[index] * pow;
            forwardNum += r;
        }
        return forwardNum;
    }

    /// <summary>
    /// 是否为0
    /// </summary>
    /// <returns></returns>
    public bool IsZero()
    {
        // Null or empty lists count as zero, as does any list GetString prints as "0" (all digits
        // zero, at most four of them); that last check builds a string on each call.
        bool isZero = false;
        if (num==null)
        {
            isZero = true;
        }
        else if(num.Count==0)
        {
            isZero = true;
        }
        else if(GetString()=="0")
        {
            isZero = true;
        }


        return isZero;
    }

    public int GetIntNum()
    {

        // Zero, including a null list, gives 0.
        if(IsZero())
        {
            return 0;
        }
        // Only the seven leading digits are returned, so longer numbers come back scaled down:
        // 123456789 gives 1234567. A negative value gives a negative integer.
        return isPositive ? GetForwardNum(7) : -GetForwardNum(7);
    }
}
