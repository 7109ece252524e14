using UnityEngine;

public class AttackStyleManager : MonoBehaviour
{
    public Animator PlayerAnim;
    public RuntimeAnimatorController AnimSword;
    public RuntimeAnimatorController AnimUnarmed;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    private void OnEnable()
    {
        // Enabling this component swaps the hero to the sword controller; disabling it restores
        // the unarmed one, so toggling it switches styles.
        PlayerAnim.runtimeAnimatorController = AnimSword;
    }
    private void OnDisable()
    {
        PlayerAnim.runtimeAnimatorController = AnimUnarmed;
    }
}
