/*
 * Shows a coin pile for an amount by switching on tens-stack objects and single-coin objects, then
 * places a marker object beside them.
 */
using UnityEngine;

public class Art_AnimMoneyX : MonoBehaviour
{
    public GameObject[] objectMoney10s;

    public GameObject[] objectMoneyXs;

    public Transform transformMoneyX;
    
    public void Init(int num)
    {
        // For example, 37 gives 3 tens stacks and 7 single coins. Counts beyond an array's length
        // simply switch on every object in that array.
        int num10 = num / 10;
        int numX = num % 10;


        for (int i = 0; i < objectMoney10s.Length; i++)
        {
            if (i < num10)
            {
                objectMoney10s[i].SetActive(true);
            }
            else
            {
                objectMoney10s[i].SetActive(false);
            }
        }

        for (int i = 0; i < objectMoneyXs.Length; i++)
        {
            if (i < numX)
            {
                objectMoneyXs[i].SetActive(true);
            }
            else
            {
                objectMoneyXs[i].SetActive(false);
            }
        }

        //X放置在合适位置
        if (num10 > 0 && num10 < 6)
        {
            transformMoneyX.gameObject.SetActive(true);
            transformMoneyX.SetParent(objectMoney10s[num10].transform.parent);
            transformMoneyX.localPosition = Vector3.one;
        }
        else if(num10 == 0 && numX > 0)
        {
            transformMoneyX.gameObject.SetActive(true);
            transformMoneyX.SetParent(objectMoney10s[0].transform.parent);
            transformMoneyX.localPosition = Vector3.one;
        }else
        {
            
            transformMoneyX.gameObject.SetActive(false);
        }
    }
   
    
}
