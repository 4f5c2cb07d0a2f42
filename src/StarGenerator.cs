/*
 * Spawns pooled coin elements in one of eight grid or circular layouts centred on this object and
 * rotated by its z angle, and can spin the object on each physics step. OnEnableByPosition sets up
 * sine movement on the MovingBar, fixes the rotation sign, can pick a random pattern, and then
 * calls GeneratePattern, which replaces the stars stack and fills it. Each Generate method serves
 * two callers: passed true, it pulls instances from coinPrefab's pool; passed false, it only draws
 * wire spheres for OnDrawGizmos, so the editor preview and the runtime layout share the same
 * coordinates.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class StarGenerator : MonoBehaviour {

    //PATTERN
    [Header("Pattern")]
    public StarPatternType type;
    public bool randomPattern = false;
    public int size;
    public int width;
    public int height;
    public float circleRadius;
    public int starsInCircle;
    /// <summary>
    /// Random.Range with int bounds excludes the maximum, so a random pick is a pattern value from
    /// 0 to 7.
    /// </summary>
    public const int numberOfPatternsToChooseFrom = 8;

    //MOVEMENT
    [Header("Movement")]
    public bool rotate = false;
    public bool clockWise = false;
    public bool randomRotation = false;
    public float rotationSpeed;
    public bool SineX = false;
    public bool SineY = false;
    public float xSpan;
    public float ySpan;
    public float movementSpeed;
    /// <summary>
    /// When true, each spawned star becomes a child of this transform and follows its rotation and
    /// movement; otherwise the stars stay where they were placed.
    /// </summary>
    bool parented = false;

    //REFERENCES
    [Header("Refereneces")]
    public MovingBar movement;
    /// <summary>
    /// Holds every star placed by the latest GeneratePattern; each call replaces it with a new
    /// stack.
    /// </summary>
    public Stack<GameElement> stars;
    public PooledObject coinPrefab;

    //DRAWING
    public const float drawRadius = 0.21f;
    public SpriteRenderer rend;
    public Color drawingColor = Color.white;

    /// <summary>
    /// Grid spacing used by PlaceStarUsingSnap: before rotation, cell (2, -1) lies 1.3 units right
    /// of the centre and 0.65 units below it.
    /// </summary>
    public const float xSnap = 0.65f;
    public const float ySnap = 0.65f;

    Vector3 vectorZ = new Vector3(0f, 0f, 1f);

    /// <summary>
    /// Hides this object's own sprite at runtime, so only the spawned stars show.
    /// </summary>
    public void Start() {
        rend.enabled = false;
    }

    public void OnEnableByPosition() {
        if (!SineX && !SineY) {
            movement.enabled = false;
        } else {
            movement.enabled = true;
            movement.xMovement = SineX;
            movement.yMovement = SineY;
        }

        // The sign is normalised first, so repeated enables give the same result: a negative z
        // speed turns clockwise, so a speed of 90 becomes -90 when clockWise is set and stays 90
        // when it isn't. randomRotation may then flip it with even odds.
        if (rotate) {
            if (clockWise && rotationSpeed > 0) {
                rotationSpeed = -rotationSpeed;
            }
            if (!clockWise && rotationSpeed < 0) {
                rotationSpeed = -rotationSpeed;
            }
            if (randomRotation && Random.value > 0.5f) {
                rotationSpeed = -rotationSpeed;
            }
        }

        // The pattern is chosen before generation, so type keeps the random pick, and the gizmos
        // show it as well.
        if (randomPattern) {
            type = (StarPatternType)Random.Range(0, numberOfPatternsToChooseFrom);
        }

        GeneratePattern();
    }

    /// <summary>
    /// Transform.Rotate takes degrees, so rotationSpeed is in degrees per second; -90 turns the
    /// object a quarter turn clockwise each second.
    /// </summary>
    public void FixedUpdate() {
        if (rotate) {
            transform.Rotate(vectorZ * Time.fixedDeltaTime * rotationSpeed);
        }
    }

    /// <summary>
    /// There is no default case: a type outside the eight listed leaves the new stack empty.
    /// </summary>
    void GeneratePattern() {
        stars = new Stack<GameElement>();

        switch (type) {
            case StarPatternType.X:
                GenerateXPattern(true);
                break;

            case StarPatternType.ChevronDown:
                GenerateChevronDownPattern(true);
                break;

            case StarPatternType.Circle:
                GenerateCirclePattern(true);
                break;

            case StarPatternType.Spiral:
                GenerateSpiralPattern(true);
                break;

            case StarPatternType.FilledSquare:
                GenerateFilledSquare(true);
                break;

            case StarPatternType.DoubleFilledSquare:
                GenerateDoubleFilledSquare(true);
                break;

            case StarPatternType.EmptySquare:
                GenerateEmptySquare(true);
                break;

            case StarPatternType.EmptyDoubleSquare:
                GenerateEmptyDoubleSquare(true);
                break;
        }
    }

    /// <summary>
    /// Passes false, so only wire spheres in drawingColor are drawn and the stars stack is left
    /// alone.
    /// </summary>
    public void OnDrawGizmos() {
        Gizmos.color = drawingColor;
        switch (type) {
            case StarPatternType.X:
                GenerateXPattern(false);
                break;

            case StarPatternType.ChevronDown:
                GenerateChevronDownPattern(false);
                break;

            case StarPatternType.Circle:
                GenerateCirclePattern(false);
                break;

            case StarPatternType.Spiral:
                GenerateSpiralPattern(false);
                break;

            case StarPatternType.FilledSquare:
                GenerateFilledSquare(false);
                break;

            case StarPatternType.DoubleFilledSquare:
                GenerateDoubleFilledSquare(false);
                break;

            case StarPatternType.EmptySquare:
                GenerateEmptySquare(false);
                break;

            case StarPatternType.EmptyDoubleSquare:
                GenerateEmptyDoubleSquare(false);
                break;
        }
    }

    internal void ReleaseStars() {
    }

    void OnDisable() {
        ReleaseStars();
    }

    /// <summary>
    /// Scales the grid cell by the snap spacing, rotates that offset about z by the object's z
    /// angle and adds the position; at 90 degrees, cell (1, 0) lands 0.65 units above the centre.
    /// </summary>
    void PlaceStarUsingSnap(int x, int y, bool generateStars) {
        if(generateStars) {
            GameElement starElement = coinPrefab.GetPooledInstance<GameElement>();

            // Debug.Break pauses the editor player when the pool returns no instance.
            if (!starElement) {
                
                Debug.Break();

            }
            stars.Push(starElement);
            starElement.transform.position = Quaternion.AngleAxis
                (transform.rotation.eulerAngles.z, Vector3.forward)
                * new Vector3(x * xSnap, y * ySnap) + transform.position;

            if (parented) {
                starElement.transform.parent = transform;
            }

        } else {

            Vector3 pos = Quaternion.AngleAxis
                (transform.rotation.eulerAngles.z, Vector3.forward)
                * new Vector3(x * xSnap, y * ySnap);

            Gizmos.DrawWireSphere(pos + transform.position, drawRadius);
        }
        
    }

    /// <summary>
    /// Same placement as PlaceStarUsingSnap, but x and y are already in world units, as the circle
    /// and spiral layouts need.
    /// </summary>
    void PlaceStar(float x, float y, bool generateStars) {
        if (generateStars) {
            GameElement starElement = coinPrefab.GetPooledInstance<GameElement>();
            stars.Push(starElement);
            starElement.transform.position = Quaternion.AngleAxis
                (transform.rotation.eulerAngles.z, Vector3.forward)
                * new Vector3(x, y) + transform.position;

            if (parented) {
                starElement.transform.parent = transform;
            }

        } else {
            Vector3 pos = Quaternion.AngleAxis
                (transform.rotation.eulerAngles.z, Vector3.forward)
                * new Vector3(x, y);

            Gizmos.DrawWireSphere(pos + transform.position, drawRadius);
        }
        
    }

    /// <summary>
    /// Two loops trace an X: the first runs from (-6, 6) to the centre and mirrors each point
    /// across x; y then carries on from -1, so the second loop fills the lower arms down to (±6,
    /// -6). That gives 13 stars at and above the centre plus 12 below it, 25 in all.
    /// </summary>
    void GenerateXPattern(bool generateStars) {
        int y = 6;
        for (int x = -6; x <= 0; x++, y--) {
            PlaceStarUsingSnap(x, y, generateStars);
            if(x != 0) {
                PlaceStarUsingSnap(-x, y, generateStars);
            }
        }

        for (int x = 1; x <= 6; x++, y--) {
            PlaceStarUsingSnap(x, y, generateStars);
            if (x != 0) {
                PlaceStarUsingSnap(-x, y, generateStars);
            }
        }
    }

    /// <summary>
    /// Spaces starsInCircle points evenly around the circle, starting on the +x side; 8 stars give
    /// 45-degree steps. With 0 or fewer stars the loop doesn't run and nothing is placed.
    /// </summary>
    void GenerateCirclePattern(bool generateStars) {
        float delta = Mathf.PI * 2 / starsInCircle;
        for (int i = 0; i < starsInCircle; i++) {
            PlaceStar(Mathf.Cos(delta * i) * circleRadius, Mathf.Sin(delta * i) * circleRadius, generateStars);
        }
    }

    /// <summary>
    /// Makes one turn whose radius shrinks by circleRadius / starsInCircle per star: a radius of 2
    /// with 4 stars gives radii 2, 1.5, 1 and 0.5 at 0, 90, 180 and 270 degrees.
    /// </summary>
    void GenerateSpiralPattern(bool generateStars) {
        float radius = circleRadius;
        float radiusDelta = radius / starsInCircle;
        float delta = Mathf.PI * 2 / starsInCircle;
        for (int i = 0; i < starsInCircle; i++) {
            PlaceStar(Mathf.Cos(delta * i) * radius, Mathf.Sin(delta * i) * radius,generateStars);
            radius -= radiusDelta;
        }
    }

    /// <summary>
    /// The upper half of the X pattern: 13 stars running from (±6, 6) and meeting at the centre.
    /// </summary>
    void GenerateChevronDownPattern(bool generateStars) {
        int y = 6;
        for (int x = -6; x <= 0; x++, y--) {
            PlaceStarUsingSnap(x, y, generateStars);
            if (x != 0) {
                PlaceStarUsingSnap(-x, y, generateStars);
            }
        }
    }

    /// <summary>
    /// Fills width columns by height rows on every second grid cell, centred on 0: a width of 3
    /// gives x values -2, 0 and 2, and a width of 4 gives -3, -1, 1 and 3, so neighbours are 1.3
    /// units apart either way. A width or height of zero places nothing.
    /// </summary>
    void GenerateFilledSquare(bool generateStars) {
        int heightEven = height / 2;
        bool heightOdd = height % 2 == 1;

        int widthEven = width / 2;
        bool widthOdd = width % 2 == 1;

        for (int x = widthOdd ? -widthEven * 2 : -width + 1; x <= (widthOdd ? widthEven * 2 : width -1); x += 2) {
            for (int y = heightOdd ? heightEven * 2 : height -1; y >= (heightOdd ? -heightEven * 2 : -height +1); y -= 2) {
                PlaceStarUsingSnap(x, y, generateStars);

            }
        }
    }

    /// <summary>
    /// Walks the same grid as GenerateFilledSquare but places only cells on the first or last
    /// column or row; a 3 by 3 square gets 8 stars, with the centre left empty.
    /// </summary>
    void GenerateEmptySquare(bool generateStars) {
        int heightEven = height / 2;
        bool heightOdd = height % 2 == 1;

        int widthEven = width / 2;
        bool widthOdd = width % 2 == 1;

        for (int x = widthOdd ? -widthEven * 2 : -width + 1; x <= (widthOdd ? widthEven * 2 : width - 1); x += 2) {
            for (int y = heightOdd ? heightEven * 2 : height - 1; y >= (heightOdd ? -heightEven * 2 : -height + 1); y -= 2) {

                if (
                (widthOdd && x == -widthEven * 2) ||
                (!widthOdd && x == -width + 1) ||
                (widthOdd && x == widthEven * 2) ||
                (!widthOdd && x == width - 1) ||
                (heightOdd  && y == heightEven*2 )||
                (!heightOdd && y == (height - 1) )||
                (heightOdd  && y == -heightEven*2 )||
                (!heightOdd && y == -height + 1)
                ) {

                    PlaceStarUsingSnap(x, y, generateStars);
                }
            }
        }
    }

    /// <summary>
    /// Uses the same outer bounds with a step of 1, so each side has 2 × width − 1 cells; a 3 by 3
    /// square spans -2 to 2 and places the 16 border cells of that 5 by 5 grid.
    /// </summary>
    void GenerateEmptyDoubleSquare(bool generateStars) {
        int heightEven = height / 2;
        bool heightOdd = height % 2 == 1;

        int widthEven = width / 2;
        bool widthOdd = width % 2 == 1;

        for (int x = widthOdd ? -widthEven * 2 : -width + 1; x <= (widthOdd ? widthEven * 2 : width - 1); x++) {
            for (int y = heightOdd ? heightEven * 2 : height - 1; y >= (heightOdd ? -heightEven * 2 : -height + 1); y--) {

                if (
                (widthOdd && x == -widthEven * 2) ||
                (!widthOdd && x == -width + 1) ||
                (widthOdd && x == widthEven * 2) ||
                (!widthOdd && x == width - 1) ||
                (heightOdd && y == heightEven * 2) ||
                (!heightOdd && y == (height - 1)) ||
                (heightOdd && y == -heightEven * 2) ||
                (!heightOdd && y == -height + 1)
                ) {

                    PlaceStarUsingSnap(x, y, generateStars);
                }
            }
        }
    }

    /// <summary>
    /// Fills every cell within the same bounds at a step of 1: a 3 by 3 square gives a 5 by 5 block
    /// of 25 stars spaced 0.65 units apart.
    /// </summary>
    void GenerateDoubleFilledSquare(bool generateStars) {
        int heightEven = height / 2;
        bool heightOdd = height % 2 == 1;

        int widthEven = width / 2;
        bool widthOdd = width % 2 == 1;

        for (int x = widthOdd ? -widthEven * 2 : -width + 1; x <= (widthOdd ? widthEven * 2 : width - 1); x++) {
            for (int y = heightOdd ? heightEven * 2 : height - 1; y >= (heightOdd ? -heightEven * 2 : -height + 1); y--) {

                PlaceStarUsingSnap(x, y, generateStars);
            }
        }
    }
}
