/*
 * Works out how many 35-HP demons a stack of units is worth, from the stack size and unit HP typed
 * into the input fields. ArtifactBonus adds HP bonuses chosen through the four buttons and swaps
 * their sprites, with elixir replacing the other three by a 25% multiplier. Done parses the inputs
 * in PreCalc and then writes the results to the output texts through ToInterface. Reset clears
 * every value, flag and sprite and shows the zeroed results. The book animation starts two seconds
 * after Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class Book : MonoBehaviour
{

    private Animator anim;
    private AudioSource click;

    public Button rov, rol, vob, eol;
    

    /// <summary>
    /// Each flag lets its artifact be applied only once until Reset clears it.
    /// </summary>
    private bool isVitality = false, isLife = false, isVial = false, isElixir = false;
    public Sprite vitality, vitalityFade, life, lifeFade, vial, vialFade, elixir, elixirFade;

    private float stack_Size = 0, unit_Hp = 0, bonus_Hp = 0; // Input values
    public InputField i_StackSize, i_UnitHp;

    /// <summary>
    /// demon_Hp is the fixed divisor for all demon figures; the rest are recomputed on each Done.
    /// </summary>
    private float demon_Hp = 35f, stack_Hp = 0, demon_Count = 0, demon_TotalHp = 0, demon_Waste = 0, demon_perUnit = 0; // Output values
    public Text o_StackHp, o_DemonCount, o_TotalHp, o_Waste, o_Dpu;

    private void Awake()
    {
        anim = GetComponent<Animator>();
        click = GetComponent<AudioSource>();
    }

    private void Start()
    {
        Invoke("BookAnim", 2f);
    }

    private void BookAnim()
    {
        anim.enabled = true;
        anim.Play("book");
    }

    public void Done()
    {
        PreCalc();
        ToInterface();
    }

    private void PreCalc()
    {
        // Text that is not a number makes Convert.ToSingle throw, so no result is computed or
        // shown.
        stack_Size = System.Convert.ToSingle(i_StackSize.text);
        // Flat bonuses are added only when elixir is not active.
        if (bonus_Hp > 0f && isElixir == false)
        {
            unit_Hp = System.Convert.ToSingle(i_UnitHp.text);
            unit_Hp += bonus_Hp;
        }
        else
        {
            unit_Hp = System.Convert.ToSingle(i_UnitHp.text);
        }
        // With elixir, unit HP is reparsed from the text and scaled, so any flat bonus is ignored:
        // 10 HP becomes 12.5.
        if (isElixir == true)
        {
            unit_Hp = System.Convert.ToSingle(i_UnitHp.text);
            unit_Hp = (unit_Hp * 1.25f);
        } 
        stack_Hp = stack_Size * unit_Hp;
        // Example: stack 20 and unit HP 15 with bonus 2 give unit_Hp 17, stack_Hp 340, demon_Count
        // 9.71, waste 340 % 35 = 25, and 35/17 ≈ 2.06 units per demon.
        demon_Count = stack_Hp / demon_Hp;
        demon_TotalHp = demon_Count * demon_Hp;
        demon_Waste = stack_Hp % demon_Hp;
        // A unit HP of 0 makes this float division yield Infinity rather than throw.
        demon_perUnit = demon_Hp / unit_Hp;   
    }

    private void ToInterface()
    {
        i_StackSize.text = stack_Size.ToString();
        o_StackHp.text = stack_Hp.ToString();
        o_DemonCount.text = demon_Count.ToString("F2");
        o_TotalHp.text = demon_TotalHp.ToString();
        o_Dpu.text = (demon_perUnit.ToString("F2"));
        o_Waste.text = demon_Waste.ToString();
    }

    /// <summary>
    /// The input fields are set to a single space, not emptied, and the zeroed results are written
    /// back through ToInterface.
    /// </summary>
    public void Reset()
    {
        i_StackSize.text = " ";
        i_UnitHp.text = " ";
        stack_Size = 0f;
        unit_Hp = 0f;
        bonus_Hp = 0f;
        stack_Hp = 0f;
        demon_Count = 0f;
        demon_TotalHp = 0f;
        demon_perUnit = 0f;
        demon_Waste = 0f;

        rov.image.sprite = vitalityFade;
        rol.image.sprite = lifeFade;
        vob.image.sprite = vialFade;
        eol.image.sprite = elixirFade;

        isVitality = false;
        isLife = false;
        isVial = false;
        isElixir = false;
        ToInterface();
    }

    /// <summary>
    /// Names other than the four listed are ignored. Elixir fades the other three sprites but
    /// leaves their flags set, so they cannot be applied again until Reset.
    /// </summary>
    public void ArtifactBonus(string name)
    {

        if (name == "vitality" && isVitality == false)
        {
            bonus_Hp += 1f;
            isVitality = true;
            rov.image.sprite = vitality;
        }
        if (name == "life" && isLife == false)
        {
            bonus_Hp += 1f;
            isLife = true;
            rol.image.sprite = life;
        }
        if (name == "vial" && isVial == false)
        {
            bonus_Hp += 2f;
            isVial = true;
            vob.image.sprite = vial;
        }

        if (name == "elixir" && isElixir == false)
        {

            rov.image.sprite = vitalityFade;
            rol.image.sprite = lifeFade;
            vob.image.sprite = vialFade;
            eol.image.sprite = elixir;

            isElixir = true;
            bonus_Hp = 0f;
            unit_Hp = (unit_Hp * 1.25f);
        }
    }

    public void ClickSound()
    {
        click.Play();
    }

}
