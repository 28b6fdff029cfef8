/*
 * An action that a dialog line can run; eventsDialog's funtion() calls it with the line's action
 * number.
 */
public interface actionFuntion
{
    void performBehavior(int val);
}
