public enum TPlatformType { NONE, NXT, TETRIX, VEX, MATRIX }

/// <summary>
/// Set by the programming environment that launches the program; NONE when the program is started
/// on its own.
/// </summary>
public static class BinderData {
  public static TPlatformType PlatformType = TPlatformType.NONE;
}

public class PlatformInfo : NamedEntity {
  public string name { get; private set; }
  public TPlatformType id;

  public static PlatformInfo[] List = {
    new PlatformInfo { name = "NXT", id = TPlatformType.NXT },
    new PlatformInfo { name = "Tetrix", id = TPlatformType.TETRIX },
    new PlatformInfo { name = "VEX", id = TPlatformType.VEX },
    new PlatformInfo { name = "MATRIX", id = TPlatformType.MATRIX }
  };
  public static PlatformInfo current = List[0];
}
