/// <summary>
/// Keeps a chest monster's gold, gem and score tallies, storing each field only in the form
/// ExMethod.Encrypt returns and decoding it with ExMethod.Decrypt on every read. The constructor
/// and Reset both go through the same setters, so every write to the fields is encoded.
/// </summary>
public class ChestMonsterStatisticsInfo
{

    public ChestMonsterStatisticsInfo(int _gold = 0,int _gem = 0,int _score = 0)
    {
        this.Gold = _gold;
        this.Gem = _gem;
        this.Score = _score; 
    }

    private int gold;
    private int gem;
    private int score;

    public int Gold
    {
        get
        {
            return ExMethod.Decrypt(gold);
        }
        set
        {
            // The setter writes only when the encoded new value differs from the stored one, and
            // Gem and Score follow the same pattern.
            if (gold != ExMethod.Encrypt(value))
            {
                gold = ExMethod.Encrypt(value);
            }
        }
    }

    public int Gem
    {
        get
        {
            return ExMethod.Decrypt(gem);
        }
        set
        {
            if (gem != ExMethod.Encrypt(value))
            {
                gem = ExMethod.Encrypt(value);
            }
        }
    }

    public int Score
    {
        get
        {
            return ExMethod.Decrypt(score);
        }
        set
        {
            if (score != ExMethod.Encrypt(value))
            {
                score = ExMethod.Encrypt(value);
            }
        }
    }

    public void Reset()
    {
        this.Gold = 0;
        this.Gem = 0;
        this.Score = 0;
    }
}
