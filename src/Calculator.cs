using UnityEngine;
using UnityEngine.UI;

public class Calculator : MonoBehaviour
{

    private int stack_Size, unit_HP;
    private int demon_HP = 35, demon_Count, demon_modCount;

    public InputField i_stackSize;
    public InputField i_unitHP;
    public Text wastedHp;
    public Text demonPerUnit, demons, demonsHp;


    public void Test()
    {

        // ToInt16 throws above 32767 or on non-numeric text.
        int a = System.Convert.ToInt16(i_stackSize.text);
        int b = System.Convert.ToInt16(i_unitHP.text);
        stack_Size = a;
        unit_HP = b;
        // Integer division drops the fraction. Example: 10 × 10 = 100 gives 2 demons and 30 left
        // over.
        demon_Count = (a * b) / demon_HP;
        demon_modCount = (a * b) % demon_HP;
        WasteToDemons();
        Debug.Log("Demon count: " + demon_Count);
        Debug.Log("Demon remaining HP: " + demon_modCount);
        // Guards the division below against a zero remainder.
        if (demon_modCount != 0)
        {
            Debug.Log("1 demon per " + System.Convert.ToDecimal((demon_HP / demon_modCount) * a) + " units.");
        }

    }

    public void WasteToDemons()
    {
        if (unit_HP < 35 && unit_HP > 0)
        {
            float d = (float)demon_HP / unit_HP;
            demonPerUnit.text = d.ToString();
        }

    }


}
