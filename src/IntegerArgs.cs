/*
 * Event argument that carries a single integer to dispatcher handlers.
 */
using System;

internal class IntegerArgs : EventArgs
{
    public int Value;

    public IntegerArgs(int value)
    {
        this.Value = value;
    }
}
