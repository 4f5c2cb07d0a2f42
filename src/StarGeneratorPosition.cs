/*
 * A placement marker that copies its star settings onto the StarGenerator of the object that
 * PatternManager's database returns for PrefabEnum.starGenerator. OnValidate runs whenever an
 * Inspector value changes, so each edit is pushed through SetPrefab, and the marker is renamed
 * after that object.
 */
using UnityEngine;

public class StarGeneratorPosition : Position {
    #region Pattern

    [Header("Pattern")]
    public StarPatternType patternType;
    public bool randomPattern = false;
    public int size;
    public int width;
    public int height;
    public float circleRadius;
    public int starsInCircle;

    #endregion Pattern

    #region Movement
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
    #endregion Movement

    /// <summary>
    /// Copies every pattern and movement field one to one; OnEnableByPosition on the generator then
    /// acts on them.
    /// </summary>
    internal void SetStarGeneratorValues(StarGenerator generator) {
        generator.type = patternType;
        generator.randomPattern = randomPattern;
        generator.size = size;
        generator.width = width;
        generator.height = height;
        generator.circleRadius = circleRadius;
        generator.starsInCircle = starsInCircle;
        generator.rotate = rotate;
        generator.clockWise = clockWise;
        generator.randomRotation = randomRotation;
        generator.rotationSpeed = rotationSpeed;
        generator.SineX = SineX;
        generator.SineY = SineY;
        generator.xSpan = xSpan;
        generator.ySpan = ySpan;
        generator.movementSpeed = movementSpeed;
    }

    public void OnGUI() {
        if(GUI.changed) {
            print("changing");
        }
    }

    public void OnValidate() {
        SetPrefab(PrefabEnum.starGenerator);
    }

    public override void SetPrefab(PrefabEnum prefab) {
        // Returns early only when the prefab is unchanged and isn't starGenerator, so
        // starGenerator always refreshes the copied values.
        if (prefab != PrefabEnum.starGenerator && prefab == this.prefab) {
            //hasn't changed
            return;
        }

        this.prefab = prefab;

        // The database is fetched from the first PatternManager found in the scene and then kept.
        if (gameElementsDb == null) {
            gameElementsDb = FindObjectOfType<PatternManager>().db;
        }

        selectedPrefab = gameElementsDb.GetObjectFromEnum(prefab);

        if (prefab == PrefabEnum.starGenerator) {
            StarGenerator generator = selectedPrefab.GetComponent<StarGenerator>();
            SetStarGeneratorValues(generator);
            ChangePrefab();
        }

        // A Unity object's ToString gives "name (Type)", so an element named Stars becomes
        // Stars_POS.
        name = selectedPrefab.ToString().Replace(" (GameElement)", string.Empty) + "_POS";
    }

    void ChangePrefab() {
        StarGenerator generator = selectedPrefab.GetComponent<StarGenerator>();
        SetStarGeneratorValues(generator);
    }
}
