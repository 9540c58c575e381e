namespace Serenity { internal class Placeholder { } }
