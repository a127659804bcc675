using Quaratia.Constants;
