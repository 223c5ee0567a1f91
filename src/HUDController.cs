using UnityEngine;
using UnityEngine.UI;

using Invector.vCharacterController;

public class HUDController : MonoBehaviour
{
    public Image healthSlider, staminaSlider; //health and stamina UI

    vThirdPersonMotor cntrl;

    // Awake is called when the script instance is being loaded
    void Awake()
    {   //Find the player's controller so we can get their health and stamina
        // Uses the first active motor in the scene; if there is none, cntrl stays null.
        cntrl = FindObjectOfType(typeof(vThirdPersonMotor)) as vThirdPersonMotor;
    }

    // Update is called once per frame
    void Update()
    {
        //Showing the percentage of their health and stamina in the bars
        healthSlider.fillAmount = Mathf.Lerp(healthSlider.fillAmount, cntrl.currentHealth / cntrl.maxHealth, 1 * Time.deltaTime);
        // Each frame closes a deltaTime share of the gap: 0.02 moves a bar from 1 toward 0.5 to 0.99.
        staminaSlider.fillAmount = Mathf.Lerp(staminaSlider.fillAmount, cntrl.currentStamina / cntrl.maxStamina, 1 * Time.deltaTime);
    }
}
