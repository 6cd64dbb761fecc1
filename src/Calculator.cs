/*
 * Integer version of the demon calculation. Test parses both fields, then logs the whole number of
 * 35-HP demons and the leftover HP. WasteToDemons writes the demon-per-unit ratio only when unit
 * HP is from 1 to 34.
 */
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

        // ToInt16 throws on non-numeric text or on values outside ±32767.
        stack_Size = System.Convert.ToInt16(i_stackSize.text);
        unit_HP = System.Convert.ToInt16(i_unitHP.text);
        // Integer division truncates: 20 units of 17 HP give 340, so 9 demons with 25 HP left.
        demon_Count = (stack_Size * unit_HP) / demon_HP;
        demon_modCount = (stack_Size * unit_HP) % demon_HP;
        WasteToDemons();
        Debug.Log("Demon count: " + demon_Count);
        Debug.Log("Demon remaining HP: " + demon_modCount);
        if (demon_modCount != 0)
        {
            // Also integer division: 35/25 = 1, times 20 units, which logs 20.
            Debug.Log("1 demon per " + (demon_HP / demon_modCount) * stack_Size + " units.");
        }

    }

    public void WasteToDemons()
    {
        if (unit_HP < demon_HP && unit_HP > 0)
        {
            demonPerUnit.text = ((float)demon_HP / unit_HP).ToString();
        }

    }


}
