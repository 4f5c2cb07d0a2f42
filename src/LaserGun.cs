using UnityEngine;
using System.Collections;
public class LaserGun : MonoBehaviour
{
    private GameManager gm;
    public float triggerRadius;

    private Transform ballTarget;

    public GameObject sparks;

    public GameObject aimPointer;
    public LineRenderer lineRenderer;
    public GameObject lineRendererObject;
    public LineRenderer lineRendererR;
    public GameObject lineRendererObjectR;
    public LineRenderer lineRendererL;
    public GameObject lineRendererObjectL;


    public float distanceToInstantiate;

    public float firingRate;

    private CircleCollider2D Guntrigger;

    private float rot_z;

    private bool enterTriggerFirstTime;

    private bool playerOutOfReach;

    private bool isLaserAiming;

    public bool laserIsFiring;

    private Vector3 firingPosition;

    public GameObject laserStart;
    public GameObject laserEnd;
    public float laserAimWidth = 0.04f;
    public float laserFiremWidth = 0.5f;
    private float laserWidth;

    public LayerMask AimMask;
    public LayerMask FireMask;
    //Tiempo que quieres que la pistola dispare
    public float laserTime;
    //Booleano que se se activa cuando el raycast activa el sideLineRenderer
    private bool playerHited;
    //Fuerza Aplicada
    public float laserForce;

    private float hitLength;

    private const float deviation = 0.3f;

    private Rigidbody2D ballRB;

    private CamShakeSimple ballCamShake;

    private bool isShaking;

    void OnDrawGizmos()
    {
        Gizmos.color = Color.blue;
        Gizmos.DrawWireSphere(transform.position, triggerRadius);
    }
    // Use this for initialization
    void Start()
    {
        gm = FindObjectOfType<GameManager>();
        ballTarget = FindObjectOfType<Ball>().gameObject.transform;
        Guntrigger = gameObject.GetComponent<CircleCollider2D>();
        Guntrigger.radius = triggerRadius / transform.localScale.x;
        laserWidth = laserAimWidth;
        ballRB = ballTarget.gameObject.GetComponent<Rigidbody2D>();
        ballCamShake = ballTarget.gameObject.GetComponent<CamShakeSimple>();
    }

    /// <summary>
    /// Se instancian los tres line renders
    /// </summary>
    private void InstatiateLineRenderer()
    {
        firingPosition = transform.position + (ballTarget.transform.position - transform.position).normalized * distanceToInstantiate;
        lineRendererObject = Instantiate(lineRendererObject, firingPosition, Quaternion.identity);
        lineRenderer = lineRendererObject.GetComponent<LineRenderer>();
        InitializeLAndR();
    }

    private void InitializeLAndR()
    {
	    lineRendererObjectR = Instantiate(lineRendererObjectR, firingPosition, Quaternion.identity);
        lineRendererR = lineRendererObjectR.GetComponent<LineRenderer>();

        lineRendererObjectL = Instantiate(lineRendererObjectL, firingPosition, Quaternion.identity);
        lineRendererL = lineRendererObjectL.GetComponent<LineRenderer>();
    }
    // Update is called once per frame
    void Update()
    {
        if (gm.isPlayerAlive)
            FollowBall();
	
        StopShooting();
        ModifyLaserWidth();
    }

    void FixedUpdate()
    {
        if (isLaserAiming)
            CastRays();
    }
    private void FollowBall()
    {
        if (laserIsFiring)
            return;

        Vector3 dir = ballTarget.transform.position - transform.position;
        dir.Normalize();
        rot_z = Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg;
        transform.rotation = Quaternion.Euler(0f, 0f, rot_z - 90);
    }

    void OnTriggerEnter2D(Collider2D target)
    {
        if (target.gameObject.tag == "Player" && !enterTriggerFirstTime)
        {
            AimLaser();
            InvokeRepeating("Fire", firingRate, firingRate);
            enterTriggerFirstTime = true;
        }

    }

    void ModifyLaserWidth()
    {
        if (lineRenderer == null)
            return;

        if (laserIsFiring && laserWidth <= laserFiremWidth)
        {
            laserWidth += 4 * Time.deltaTime;
        }
        else if (!laserIsFiring && laserWidth >= laserAimWidth)
        {
            laserWidth -= 4 * Time.deltaTime;
        }

        lineRenderer.SetWidth(laserWidth, laserWidth);
    }

    void OnTriggerExit2D(Collider2D target)
    {
        if (target.gameObject.tag == "Player")
        {
            playerOutOfReach = true;
        }
    }

    /// <summary>
    /// Cuando el player sale del rango del trigger y sube lo suficiente, el laser para
    /// </summary>
    private void StopShooting()
    {
        if (playerOutOfReach)
        {
            if (ballTarget.transform.position.y > transform.position.y + triggerRadius)
            {
                CancelInvoke("Fire");
                JuiceAim();
                lineRendererObject.SetActive(false);
                enabled = false;
            }
        }
    }

     void Fire()
     {
         laserIsFiring = true;
         isShaking = false;
         lineRendererObjectR.SetActive(true);
         lineRendererObjectL.SetActive(true);
         StartCoroutine(StopFiring());
         ballCamShake.DoShake(laserTime, 0.018f);
         laserEnd.SetActive(true);
         laserStart.SetActive(true);
     }

     IEnumerator StopFiring()
     {
         yield return new WaitForSeconds(laserTime);
         lineRenderer.SetWidth(0.04f, 0.04f);
         lineRendererObjectR.SetActive(false);
         lineRendererObjectL.SetActive(false);
         laserIsFiring = false;
         laserEnd.SetActive(false);
         laserStart.SetActive(false);
     }

    void AimLaser()
    {
        if (!lineRendererObject.activeInHierarchy)
            InstatiateLineRenderer();

        isLaserAiming = true;
        CastRays();
    }
    //Funcion que permite disparar tres Raycast paralelos( centro, derecha e izquierda)
    void CastRays()
    {
        Vector2 rayHit = new Vector2(0, 0);
        Vector2 rayOrigin = transform.position + transform.up * distanceToInstantiate;
        Ray2D ray = new Ray2D(rayOrigin, transform.up);

        RaycastHit2D hit = Physics2D.Raycast(rayOrigin, transform.up, playerHited ? hitLength: 40f ,  AimMask);//rayO, rayD,  lenght
        if (hit.collider != null)
        {
            rayHit = hit.point;

            hitLength = hit.distance;

            if (laserIsFiring)
            {
                JuiceAim();
                ApplyForce(hit);
            }
            else
                JuiceAim(hit);
        }
        else
        {
            hitLength = 40f;
            JuiceAim();
        }


        DrawLine(lineRenderer, ray, hitLength);
        if (laserIsFiring)
        {
            CastSideRay(rayOrigin, lineRendererL, false);
            CastSideRay(rayOrigin, lineRendererR, true);
        }

    }

    /// <summary>
    /// cast rays cada vez que es invocado.
    /// En caso de éxito, el raycast central se mantendrá, pero los laterales se
    /// cambiaran de tamaño y sólo se mantendrán enganchados hasta la pared infranqueable.
    /// Las colisiones entre los rayos y la pared se mantiene a traves de lenght, la cual se
    /// obliga a ser igual al lenght del rayo central.
    /// </summary>
    /// <param name="rayOrigin">Origen del rayo</param>
    /// <param name="sideLineRenderer">Renderer a utilizar (rayo izquierdo o derecho)</param>
    /// <param name="isRight">Es el rayo derecho?</param>
    void CastSideRay(Vector2 rayOrigin, LineRenderer sideLineRenderer, bool isRight)
    {
        Vector2 sideOrigin;
        if (isRight)
        {
           sideOrigin = new Vector2((transform.right * deviation).x, (transform.right * deviation).y);
        }
        else
        {
            sideOrigin = new Vector2((transform.right * -deviation).x, (transform.right * -deviation).y);
        }
        Ray2D sideRay = new Ray2D(rayOrigin + sideOrigin,  transform.up);

        RaycastHit2D sideHit = Physics2D.Raycast(sideRay.origin, transform.up, hitLength, AimMask);
        if (sideHit.collider != null)
        {

            if (sideHit.transform == ballTarget)
                playerHited = true;

            hitLength = sideHit.distance;
            ApplyForce(sideHit);

        
        }
        else
            playerHited = false;
            

        DrawLine(sideLineRenderer, sideRay, hitLength);
    }

    /// <summary>
    /// Metodo para crear JUICE en el controller del laser
    /// </summary>
    /// <param name="hit">Cast del raycast a apuntar</param>
    void JuiceAim(RaycastHit2D hit)
    {

        sparks.SetActive(true);
        sparks.transform.position = hit.point;

        sparks.transform.rotation = Quaternion.Euler(0, 0, Random.Range(0, 360));

        aimPointer.SetActive(true);
        aimPointer.transform.position = hit.point;
    }
    /// <summary>
    /// Metodo para crear JUICE en el controller del laser
    /// </summary>
    void JuiceAim()
    {
        sparks.SetActive(false);
        aimPointer.SetActive(false);
    }
    /// <summary>
    /// Funcion para dibujar el renderer
    /// </summary>
    /// <param name="lineRenderer"> Renderer dadop</param>
    /// <param name="ray">Dirección del raycast</param>
    /// <param name="hitLength">Longitud del cast</param>
    private void DrawLine(LineRenderer lineRenderer, Ray2D ray, float hitLength)
    {
        

        lineRenderer.SetPosition(0, ray.origin);
        lineRenderer.SetPosition(1, ray.GetPoint(hitLength));
        if (lineRenderer == this.lineRenderer)
        {
            laserStart.transform.position = ray.origin;
            laserEnd.transform.position = ray.GetPoint(hitLength);
        }
    }

    void ApplyForce(RaycastHit2D hit)
    {
        if (hit.transform == ballTarget)
        {
            ballRB.AddForceAtPosition((ballRB.worldCenterOfMass - hit.point) * laserForce, hit.point , ForceMode2D.Impulse);
            if (!isShaking)
            {
                ballCamShake.DoShake(deviation, 0.03f);
                isShaking = true;
            }
            
        }

    }
}
