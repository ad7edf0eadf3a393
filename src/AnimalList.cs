/// <summary>
/// Animals the buddy knows, one or two words each, lower case.
/// </summary>
public class AnimalList
{
	public static string[] animals =
	{
		"alligator", "ant", "bat", "bear", "bee", "beaver", "bird", "buffalo", "bunny", "butterfly",
		"camel", "cat", "cheetah", "chicken", "chipmunk", "cow", "crab", "crocodile", "crow", "deer",
		"dog", "dolphin", "donkey", "duck", "eagle", "elephant", "ferret", "fish", "flamingo", "fox",
		"frog", "giraffe", "goat", "goldfish", "goose", "gorilla", "hamster", "hedgehog", "hippo", "horse",
		"jaguar", "jellyfish", "kangaroo", "koala", "leopard", "lion", "lizard", "llama", "lobster", "monkey",
		"moose", "mouse", "octopus", "otter", "owl", "panda", "parrot", "penguin", "pig", "pigeon",
		"puppy", "rabbit", "raccoon", "rat", "raven", "seal", "shark", "sheep", "sloth", "snake",
		"spider", "squirrel", "swan", "tiger", "turtle", "whale", "wolf", "zebra", "kitten", "polar bear",
		"guinea pig", "red panda", "sea lion", "killer whale", "sea turtle"
	};
}
