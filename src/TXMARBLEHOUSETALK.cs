/*
 * Declares an empty class that has no fields, methods or other members.
 */
using UnityEngine;

public class TXMARBLEHOUSETALK
{

}
