/*
 * Scratch MonoBehaviour that logs ScienceNum growth curves as warnings. Its Start is empty and the
 * four test methods are private, so none of them runs unless it is called from inside this class.
 */
using UnityEngine;

public class DataTest : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
    }

    void Test1()
    {
        var sd = new ScienceNum(10);
        //初始投资10亿      
        for (int i = 0; i < 100; i++)
        {
            // Unity's int Random.Range excludes the upper bound, so each step multiplies by 5 to
            // 9.
            sd *= Random.Range(5, 10); //至少5倍增幅  
            Debug.LogWarning(sd);
        }
    }

    void Test2()
    {
        for (int i = 0; i < 100; i++)
        {
            Debug.LogWarning(new ScienceNum(10) * Mathf.Pow(i, 2));
        }
    }
    
    void Creat()
    {
        var sd = new ScienceNum(10);//初始投资10亿
        
        for (int i = 0; i < 50; i++)
        {
            sd *= Random.Range(5, 10);//至少5倍增幅
            //投资建造消耗显示
            var sd2 = new ScienceNum(10);
            sd2 *= Mathf.Pow(i, 3);
            Debug.LogWarning(sd / sd2);
        }
    }

    void OutPut()
    {
        var sd = new ScienceNum(10);//初始10人工资

        for (var i = 0; i < 50; i++)
        {
            sd *= Random.Range(2, 5);//+100%-300%工资
            // (4 * i + 1) is 1 at i = 0, so this divisor is never zero.
            Debug.LogWarning(sd * Random.Range(10, 20) / 900 / (4 * i + 1));
        }
    }
}
