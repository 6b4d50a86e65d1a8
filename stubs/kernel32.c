/* Stand-in for Windows' kernel32.dll on Linux: the one INI call that SetupCpn makes,
 * WritePrivateProfileString. Built into bin/libkernel32.so, beside bin/SetupCpn.dll. */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

long WritePrivateProfileString(const char *section, const char *key, const char *val, const char *filePath)
{
	char *path = strdup(filePath), *buf = NULL, *line, *next, *p;
	size_t n = 0, slen = strlen(section), klen = strlen(key);
	int in = 0, done = 0;
	FILE *f;
	for (p = path; *p; p++)
		if (*p == '\\')
			*p = '/';
	if ((f = fopen(path, "r"))) {
		if (getdelim(&buf, &n, 0, f) < 0 && buf)
			*buf = 0;
		fclose(f);
	}
	f = fopen(path, "w");
	free(path);
	if (!f) {
		free(buf);
		return 0;
	}
	for (line = buf; line && *line; line = next) {
		if ((next = strchr(line, '\n')))
			*next++ = 0;
		if (*line == '[') {
			if (in && !done)
				done = fprintf(f, "%s=%s\n", key, val);
			in = !strncasecmp(line + 1, section, slen) && line[slen + 1] == ']';
		} else if (in && !done && !strncasecmp(line, key, klen) && line[klen] == '=') {
			done = fprintf(f, "%s=%s\n", key, val);
			continue;
		}
		fprintf(f, "%s\n", line);
	}
	if (!done && !in)
		fprintf(f, "[%s]\n", section);
	if (!done)
		fprintf(f, "%s=%s\n", key, val);
	fclose(f);
	free(buf);
	return 1;
}
