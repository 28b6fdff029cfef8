using UnityEngine;

public class enemy_FollowerSight : _EnemySight {

    public enemy_FollowerShoot _gun;

    public override void initialize()
    {
        eAnim =GetComponentInParent<enemy_FollowerAnim>();
        _gun = GetComponent<enemy_FollowerShoot>();
    }

    public override bool CanSeePlayer(Transform turnEye)
    {
        Debug.DrawRay(turnEye.position, turnEye.forward * eyeRange, Color.red);
        // The vector from the eye to the player; distance is updated even when out of range.
        var relPlayerPos = new Vector3(gameManager.instance.player.transform.position.x, gameManager.instance.player.transform.position.y, gameManager.instance.player.transform.position.z) -
                            new Vector3(turnEye.position.x, turnEye.position.y, turnEye.position.z);
        Debug.DrawRay(turnEye.position, relPlayerPos, Color.green);
        distance = relPlayerPos.magnitude;
        float magn = relPlayerPos.magnitude;
        // While firing, sight checks are skipped and turnAble keeps its last value.
        if (magn <= eyeRange && !_gun.fireFlag)
        {
            // Cosine against the parent's right axis controls whether the eye may turn.
            cos = Vector3.Dot(relPlayerPos, transform.parent.right) / magn;
            if (cos >= allowCos)
            {
                turnAble = true;
            }
            else
            {
                turnAble = false;
            }


            float b = Vector3.Dot(relPlayerPos, turnEye.forward) / magn;
            // Seen when the player is within 60° of the eye's forward direction (cos > 0.5).
            if (b > 0.5f)
            {
                return true;
            }

        }
        return false;
    }
}
