/*
 * A method with no arguments and no result, run later (EvoBehaviour.YieldReturnNull).
 */
public delegate void Callback();
