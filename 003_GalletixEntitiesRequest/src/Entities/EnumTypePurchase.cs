/*
 * Names purchase types 1 and 2; the default value 0 matches neither member.
 */
namespace Welmetro.Entities;

public enum EnumTypePurchase
{
    Paquete = 1,
    Saldo = 2
}
