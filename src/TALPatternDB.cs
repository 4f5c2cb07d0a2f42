/*
 * Editor-side catalog of level patterns, with tools over the patterns array. It can rename pattern
 * objects by index, log a difficulty-density histogram and the average height, and stack a
 * filtered range of patterns in the scene. It can also log a C# array initializer listing each
 * pattern's id and difficulty bounds.
 */
using System.Linq;
using System.Linq.Expressions;
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(menuName = "TAL/Pattern DB")]
public class TALPatternDB : ScriptableObject
{
    public Pattern[] patterns;

    public PatternData[] customPatternDataArray = new PatternData[]
    {
        new PatternData(16,1,11),
        new PatternData(35,1,11),
    };

    public int patternCount;

    public PatternInstantiatorType instantiateBy;
    public int patternsFrom;
    public int patternsTo;

    public void SetPatternsIdsByIndex()
    {
        for (int i = 0; i < patterns.Length; i++)
        {
            patterns[i].gameObject.name = "pat_" + i;
        }
    }

    public void PrintPatternDensity(int densityUnit = 10)
    {
        // A pattern's position is the integer midpoint of difficulty and maxDifficulty. The array
        // is sized by the largest midpoint divided by the unit, plus one, so every midpoint has a
        // bucket.
        int difficultyMax = patterns.Select(p => (p.difficulty + p.maxDifficulty) / 2).Max();
        int maxInterval = difficultyMax / densityUnit;
        int[] intervals = new int[maxInterval + 1];

        foreach (var p in patterns)
        {
            int middleDifficulty = (p.difficulty + p.maxDifficulty) / 2;
            int interval = middleDifficulty / densityUnit;
            // Exact multiples move down a bucket so each bucket covers unit+1 through the next
            // multiple. With a unit of 10, midpoint 20 lands in bucket 1, labeled "11 and 20";
            // midpoint 0 stays in bucket 0.
            if (middleDifficulty % densityUnit == 0 && interval > 0)
            {
                interval--;
            }
            intervals[interval] = intervals[interval] + 1;
        }

        for (int i = 0; i < intervals.Length; i++)
        {
            Debug.Log("# of patterns between " + ((i * densityUnit) + 1) + " and " + ((i * densityUnit) + densityUnit) + ": " + intervals[i] + "\n");
        }
    }

    public void PrintAveragePatternHeight()
    {

        float averageHeight = patterns.Select(p => p.patternHeight).Average();
        Debug.Log("Average Height: " + averageHeight);
    }


    public void InstantiateRangeOfPatternsInEditor(int patternsFrom, int patternsTo)
    {
        var parentContainer = new GameObject();
        parentContainer.name = "Patterns To Modify";

        List<Pattern> patternsToModify;
        if (instantiateBy == PatternInstantiatorType.Difficulty)
        {
            parentContainer.name = "Patterns To Modify By Difficulty";

            // By difficulty, this keeps patterns with difficulty ≥ from and maxDifficulty ≤ to,
            // sorted by difficulty. By id, it keeps ids within from..to inclusive. The arguments
            // are used, not the fields with the same names.
            patternsToModify = (from p in patterns where patternsFrom<=p.difficulty where !(p.maxDifficulty> patternsTo) orderby p.difficulty select p).ToList();            
        }
        else
        {
            parentContainer.name = "Patterns To Modify By Id";

            patternsToModify = (from p in patterns where patternsFrom <= p.id where !(p.id > patternsTo) orderby p.id select p).ToList();            
        }

        // Stacks the patterns upward from y = 8. Each center sits at accY plus half its height
        // minus its yOffset, then accY grows by the full height. For heights 4 and 6, the centers
        // are at 10 and 15, each minus its own yOffset.
        float accY=8f;
        foreach (var item in patternsToModify)
        {
            var patternInstance = Instantiate(item, new Vector3(4.5f, accY + (item.patternHeight / 2f) - item.yOffset, 0), Quaternion.identity );
            accY += item.patternHeight;
            patternInstance.gameObject.transform.parent = parentContainer.transform;
        }        
    }

    public void GenerateListSeed()
    {
        string listString = "public readonly PatternData[] customPatternDataArray = new PatternData[] \n { \n";
        foreach (var pattern in patterns)
        {
            string idString = pattern.id.ToString();
            string diffString = pattern.difficulty.ToString();
            string maxDiffString = pattern.maxDifficulty.ToString();

            // Adds a blank line before every id divisible by 10 to group the logged output.
            if (pattern.id % 10 == 0)
            {
                listString += "\n";
            }

            listString += "new PatternData(" + idString + "," + diffString + "," + maxDiffString + "), \n";
        }

        listString += "};";
        Debug.Log(listString);
    }

    internal int GetNextAvailableId()
    {
        // Returns the number of patterns: with n patterns, it returns n.
        return patterns.Length;
    }
}
