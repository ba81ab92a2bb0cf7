namespace Cubic.TradeSettingWindow
{
    /// <summary>
    /// One default price strategy of the settings page: the key stored in the user config and the
    /// name shown for it. Two items with the same key are equal, so a selection built from the
    /// stored key matches its row in the list.
    /// </summary>
    public class PriceStrategy
    {
        public string Key { get; private set; }

        public string Name { get; private set; }

        public static PriceStrategy GetPriceStrategy(string key)
        {
            string name;
            switch (key)
            {
                case "S1": name = "卖一价"; break;
                case "S2": name = "卖二价"; break;
                case "S3": name = "卖三价"; break;
                case "S4": name = "卖四价"; break;
                case "S5": name = "卖五价"; break;
                case "B1": name = "买一价"; break;
                case "B2": name = "买二价"; break;
                case "B3": name = "买三价"; break;
                case "B4": name = "买四价"; break;
                case "B5": name = "买五价"; break;
                case "ST": name = "成交价"; break;
                case "ZT": name = "最新价"; break;
                case "PC": name = "昨收价"; break;
                case "NP": name = "最新价减一价位价"; break;
                default: name = ""; break;
            }
            return new PriceStrategy { Key = key ?? "", Name = name };
        }

        public override bool Equals(object obj)
        {
            var other = obj as PriceStrategy;
            return other != null && other.Key == Key;
        }

        public override int GetHashCode()
        {
            return Key.GetHashCode();
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
