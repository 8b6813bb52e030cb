using UnityEngine;

public class deadMan : MonoBehaviour {

    public float timeDead;//время анимации смерти
    private float t = 0;

    private GUITexture tex;

    private Color colorSprite;
    private float alfaMax;
    private float dAlfa;

    private bool isCalculateDalfa=false;

    //для спрайта трупа
    SpriteRenderer thisSR;

    //для перемещения че
    private float timeOfTranslateAnim = 0.4f;//На какое время будет включаться анимация смещения
    public float speedOfTranslateAnim = 0.5f;//скорость перемещения на анимации перемещения   

	// Use this for initialization


    void Awake()
    {
        var audios = GetComponents<AudioSource>();
        foreach (var a in audios)
            a.enabled = GameController.soundOn;
    }

	void Start () {
        audio.Play();

        thisSR = GetComponent<SpriteRenderer>();
        colorSprite = thisSR.color;
        alfaMax = colorSprite.a;		
	}
	
	// Update is called once per frame
	void Update () {
        if (!isCalculateDalfa) {
            dAlfa = (alfaMax / timeDead);
            isCalculateDalfa = true;
        }
       


        if (t < timeDead)
        {
            if (t < timeOfTranslateAnim)
                transform.Translate(-speedOfTranslateAnim * Time.deltaTime, 0f, 0f, Space.Self);

            t += Time.deltaTime;

            //анимация исчезновения трупа
            if (colorSprite.a > 0)
                colorSprite.a -= dAlfa * Time.deltaTime;
            else
                colorSprite.a = 0;

            thisSR.color = colorSprite;

        }
        else Destroy(this.gameObject);
	}
}
