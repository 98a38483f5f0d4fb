using UnityEngine;
using UnityEngine.UI;

public class ShootSlider : MonoBehaviour
{
    Slider slider;
    Player player;
    Image slider_Fill;

    // Start is called before the first frame update
    void Start()
    {
        slider = GetComponent<Slider>();
        player = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
        slider_Fill = slider.fillRect.GetComponent<Image>();
        // The maximum is fixed at Start to the same threshold Player uses, so the bar is full
        // exactly when the special is ready.
        slider.maxValue = 30 - player.CooldownBonus;
    }

    // Update is called once per frame
    void Update()
    {
        slider.value = player.specialattack;
        // The bar is black while charging and blue once the special is ready.
        if (slider.value < slider.maxValue)
            slider_Fill.color = Color.black;
        else if (slider.value >= slider.maxValue)
            slider_Fill.color = Color.blue;
    }
}
