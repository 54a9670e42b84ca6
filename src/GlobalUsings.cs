// The scripts name System.ValueType without a using, as the game's build allows.
global using ValueType = System.ValueType;
