using UnityEngine;

// the boss that throws and rotates the Wheels
public class DeathWheel : Boss {
}
