// Draw-prize level: counts the prizes hit out of those on the table.
public class GameDrawPrize
{
    public int prizeCount = 0;
    public int hitCount = 0;
    private GameControl gameControl;

    public void Init(int count, GameControl control)
    {
        prizeCount = count;
        hitCount = 0;
        gameControl = control;
    }

    public void AddHit()
    {
        hitCount++;
        // No more resupply once every prize is taken.
        if (IsAllHit())
        {
            gameControl.isAfterFinish = true;
        }
    }

    public bool IsAllHit()
    {
        return hitCount >= prizeCount;
    }
}
