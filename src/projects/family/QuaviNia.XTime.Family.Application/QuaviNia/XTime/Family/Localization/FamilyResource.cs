/*
 * An empty marker class with no members.
 */
namespace QuaviNia.XTime.Family.Localization;

public class FamilyResource;
